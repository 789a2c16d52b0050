/*
 * Filters for a user role search; Permission is a plain string filter, not typed as
 * PermissionType.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 用户角色组件
    /// </summary>
    public struct UserRoleSearchParam
    {
        public HttpParam<int> Id;

        public HttpParam<string> Permission;
        public HttpParam<string> ReadMe;
        public HttpParam<string> RoleName;
    }
}
