/*
 * Decides whether a group holds a numeric permission flag. It finds the group in
 * UserGroupBiz.Current, uses the group's RoleId to find a UserRole in UserRoleBiz.Current, and
 * looks for ",flag," in that role's Permission string. If that fails and ParentId is not 0, it
 * checks only the parent group's role. The boolean methods return the result, and the
 * HasPermission methods call EXM.Throw with AuthenticationRequest when the result is false. The
 * admin overload calls HttpUtility.Redirect to the manage login page when no admin account with a
 * valid Id is given.
 */
using System;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Framework.Utility;
namespace TelriNia.Core.Security
{
    /// <summary>
    /// 权限认证
    /// 权限由角色组成，如果拥有的角色不含权限，则可以继承上级角色的权限（最多2级）
    /// </summary>
    public static class Authentication
    {
        /// <summary>
        /// Reads user.GroupId directly, so a null user throws NullReferenceException.
        /// </summary>
        public static bool HasPermissionAsBoolen(UserTaskType task, UserAccount user)
        {
            return HasPermissionAsBoolen(task, user.GroupId);
        }

        public static bool HasPermissionAsBoolen(UserTaskType task, int groupId)
        {
            return HasPermissionAsBoolen((int)task, groupId);
        }

        /// <summary>
        /// For example, take a group whose role has ",1,2," and whose parent group's role has
        /// ",7,". Checking flag 7 fails on the group's own role and then matches on the parent's
        /// role, so the result is true. One check can make up to three group lookups and two role
        /// lookups.
        /// </summary>
        public static bool HasPermissionAsBoolen(int flag, int groupId)
        {
            var result = false;
            var role = FindRoleByGroupId(groupId);
            if (role != null)
            {
                result = PermissionCompare(role, flag);
            }

            if (!result)
            {
                var group = FindGroupById(groupId);
                if (group != null && group.ParentId != 0)
                {
                    // FindRoleByGroupId can return null here, and PermissionCompare then returns
                    // false.
                    result = PermissionCompare(FindRoleByGroupId(group.ParentId), flag);
                }
            }

            return result;
        }

        public static void HasPermission(UserTaskType task, UserAccount user)
        {
            if (!HasPermissionAsBoolen(task, user))
            {
                EXM.Throw(ErrorType.AuthenticationRequest, true);
            }
        }

        /// <summary>
        /// A null user or an Id below 1 triggers the redirect and returns false. After that,
        /// HasPermission goes on to call EXM.Throw.
        /// </summary>
        public static bool HasPermissionAsBoolen(ManageTaskType task, AdminAccount user)
        {
            if (user == null || user.Id < 1)
            {
                HttpUtility.Redirect("/Manage/Login.aspx");
                return false;
            }

            var result = false;
            var taskFlag = (int)task;
            var role = FindRoleByGroupId(user.GroupId);
            if (role != null)
            {
                result = PermissionCompare(role, taskFlag);
            }

            if (!result)
            {
                var group = FindGroupById(user.GroupId);
                if (group != null && group.ParentId != 0)
                {
                    result = PermissionCompare(FindRoleByGroupId(group.ParentId), taskFlag);
                }
            }

            return result;
        }

        public static void HasPermission(ManageTaskType task, AdminAccount user)
        {
            if (!HasPermissionAsBoolen(task, user))
            {
                EXM.Throw(ErrorType.AuthenticationRequest, true);
            }
        }

        /// <summary>
        /// Matches ",flag," inside Permission, so the list must start and end with commas. For
        /// example, ",3,12," grants 3 and 12 but not 1. A null Permission grants nothing.
        /// </summary>
        public static bool PermissionCompare(UserRole role, int taskFlag)
        {
            if (role == null || role.Permission == null)
            {
                return false;
            }

            return role.Permission.IndexOf(string.Format(",{0},", taskFlag)) >= 0;
        }

        /// <summary>
        /// Returns null when there is no group with this id. Otherwise it returns the result of
        /// FindRoleByRoleId for the group's RoleId.
        /// </summary>
        public static UserRole FindRoleByGroupId(int groupId)
        {
            var group = FindGroupById(groupId);
            if (group == null)
            {
                return null;
            }

            return FindRoleByRoleId(group.RoleId);
        }

        /// <summary>
        /// Every call searches UserGroupBiz.Current again. Nothing is cached between lookups in
        /// this class.
        /// </summary>
        public static UserGroup FindGroupById(int groupId)
        {
            return UserGroupBiz.Current.Find(item => item.Id == groupId);
        }

        public static UserRole FindRoleByRoleId(int roleId)
        {
            return UserRoleBiz.Current.Find(item => item.Id == roleId);
        }
    }
}
