/*
 * Bundles HttpParam filters for an admin-account search; in a default instance every field is
 * null, meaning that filter is not set.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 管理员帐户组件
    /// </summary>
    public struct AdminAccountSearchParam
    {
        public HttpParam<string> CreateUser;
        public HttpParam<int> GroupId;
        public HttpParam<int> TodayLoginErrors;

        public HttpParam<int> Id;
        public HttpParam<string> UserName;
    }
}
