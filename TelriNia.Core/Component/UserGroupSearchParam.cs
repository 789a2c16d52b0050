/*
 * Filter fields for a user group search, covering Id, Name, ParentId, RoleId, ordering and display
 * fields. All are HttpParam values that stay null until set.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户组搜索参数组件
    /// </summary>
    public struct UserGroupSearchParam
    {
        public HttpParam<int> Dedication;

        public HttpParam<string> Description;
        public HttpParam<int> Id;
        public HttpParam<string> Name;
        public HttpParam<int> Orders;
        public HttpParam<int> ParentId;
        public HttpParam<int> RoleId;
        public HttpParam<string> Title;
        public HttpParam<string> TitleImage;
    }
}
