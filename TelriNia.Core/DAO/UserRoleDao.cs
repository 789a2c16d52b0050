/*
 * Internal forwarding layer for roles: each method calls the same-named UserRole operation on
 * UserDataProvider.Instance() and returns its result, while UserRoleBiz keeps its own cache on
 * top.
 */
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Utility;
using TelriNia.Framework.Component;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;

namespace TelriNia.Core.DAO
{
    public static class UserRoleDao
    {
        /// <summary>
        /// This is the query that fills UserRoleBiz's cached role list.
        /// </summary>
        internal static ComponentCollection<UserRole> SelectAll()
        {
            return UserDataProvider.Instance().UserRoleSelectAll();
        }

        internal static UserRole SelectById(int id)
        {
            return UserDataProvider.Instance().UserRoleSelectById(id);
        }

        internal static int Insert(UserRole value)
        {
            return UserDataProvider.Instance().UserRoleInsert(value);
        }

        internal static int UpdateById(UserRole value)
        {
            return UserDataProvider.Instance().UserRoleUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return UserDataProvider.Instance().UserRoleDeleteById(id);
        }
    }
}
