/*
 * Manages user roles. The default action lists all roles, Update lists and then edits one role,
 * and Delete removes the role named by Id. A post back saves the role, creating one when Id did
 * not load a role; saving redirects back to the list URL and deleting redirects to UserRole.aspx.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.Model;
using TelriNia.Core.UI;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Web.WebManage
{
    public partial class UserRoleForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "UserRole.xslt";

            switch (ServerContext.Action) 
            {
                case WebAction.Update:
                    List();
                    // Edit follows List, so the edit form is shown together with the role list.
                    Edit();
                    break;
                case WebAction.Delete:
                    Delete();
                    break;
                default:
                    List();
                    break;
            }
        }

        /// <summary>
        /// 显示角色列表
        /// </summary>
        private void List()
        {
            HasPermission(ManageTaskType.UserRoleLoad);
            ComponentCollection<UserRole> userRoles = UserRoleBiz.LoadAll();
            Render(userRoles);
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.UserRoleEdit);
            UserRole userRole = LoadItem();
            // The role is rendered before the post-back check, so a plain Update request shows the
            // loaded role, or null for a new one.
            Render(userRole);

            if (IsPostBack)
            {
                if (userRole == null)
                    userRole = new UserRole();

                UserRoleBiz.Change(userRole);
                UserRoleBiz.Save(userRole);

                HttpUtility.Redirect("?");
            }
        }

        /// <summary>
        /// 删除操作处理
        /// </summary>
        private void Delete()
        {
            HasPermission(ManageTaskType.UserRoleDelete);
            UserRole userRole = LoadItem();
            UserRoleBiz.Delete(userRole);
            HttpUtility.Redirect("UserRole.aspx");
        }

        /// <summary>
        /// Shared by Edit and Delete to turn the Id request value into a role.
        /// </summary>
        private UserRole LoadItem()
        {
            UserRole userRole = null;
            HttpParam<Int32> id = ServerContext.Id("Id");

            // Only an Id in the OK state loads a role; in every other state the result is null.
            if (id.State == HttpParamStateType.OK)
            {
                // 用户选择的ID
                userRole = UserRoleBiz.Loadunsafe(id.Value);
            }

            return userRole;

        }
    }
}
