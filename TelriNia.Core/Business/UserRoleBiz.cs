/*
 * Role management with a process-wide cache: Current loads every role once through
 * UserRoleDao.SelectAll into a static field shared by all requests, and GetById searches that
 * cached list. Save and Delete write through UserRoleDao and then call Clear, so the next read of
 * Current reloads from the database. Load and Loadunsafe bypass the cache and read one row
 * directly. Change copies posted form fields onto a role, and Save afterwards picks insert or
 * update from its Id.
 */
using System.Web;

using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Core.DAO;
using TelriNia.Core.Component;

namespace TelriNia.Core.Business
{
    public static class UserRoleBiz
    {
        #region 缓存存取包装

        private static ComponentCollection<UserRole> userRoles;
        public static ComponentCollection<UserRole> Current
        {
            get
            {
                // Filled on first access; after Clear the next access queries the database again.
                if (userRoles == null) userRoles = LoadAll();
                return userRoles;
            }
        }

        public static void Clear()
        {
            userRoles = null;
        }
        #endregion

        public static UserRole GetById(int roleId)
        {
            return Current.Find(item => item.Id == roleId);
        }

        public static UserRole Load(int id)
        {
            UserRole userRole = Loadunsafe(id);
            if (userRole == null)
            {
                // A missing role is reported as ParameterNotSpecified, not as content not found.
                EXM.Throw(ErrorType.ParameterNotSpecified, true);
            }
            return userRole;
        }

        public static UserRole Loadunsafe(int id)
        {
            // Ids below 1 return null without touching the database.
            if (id < 1)
            {
                return null;
            }
            return UserRoleDao.SelectById(id);
        }

        public static void Change(UserRole userRole)
        {
            //这个方法用于修改从管理后台扣取表单额用户数据到当前用户实体上，但此时尚未写入数据库。

            HttpParamHelper ph = ServerContext.Current.Params;

            HttpParam<int> id = ph.Form["Id"].ToInt32();
            HttpParam<string> permission = ph.Form["Permission"].ToString(string.Empty);
            HttpParam<string> memo = ph.Form["Memo"].ToString(string.Empty, 0, 200);
            HttpParam<string> name = ph.Form["Name"].ToString(1, 20);

            // Name is checked before any field is assigned, so a rejected form leaves the role
            // untouched.
            if (name.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "角色必须要有一个名称,请返回重新填写.", true);
            }

            // Id comes from the form only when it parsed, and it decides in Save whether the role
            // is inserted (0) or updated.
            if (id.State == HttpParamStateType.OK)
            {
                userRole.Id = id.Value;
            }

            userRole.Name = name.Value;
            userRole.Memo = memo.Value;
            userRole.Permission = permission.Value;
        }

        public static void Save(UserRole userRole)
        {
            // A null role is ignored rather than raising an error.
            if (userRole == null)
            {
                return;
            }
            UserAccount user = UserAccountBiz.Current;
            if (userRole.Id == 0)
            {
                UserRoleDao.Insert(userRole);
            }
            else
            {
                UserRoleDao.UpdateById(userRole);
            }
            // Clearing keeps the cached list from serving the role as it was before the write.
            Clear();
        }

        public static void Delete(UserRole userRole)
        {
            if (userRole == null)
            {
                return;
            }

            UserAccount user = UserAccountBiz.Current;
            UserRoleDao.DeleteById(userRole.Id);
            Clear();
        }

        #region Select语句包装

        public static ComponentCollection<UserRole> LoadAll()
        {
            return UserRoleDao.SelectAll();
        }
        #endregion
    }
}
