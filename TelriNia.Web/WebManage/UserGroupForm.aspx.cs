/*
 * Manages user groups. The default action lists the groups with all roles, Update lists and then
 * edits one group, and Delete removes the group named by Id. A post back saves the group, creating
 * one when Id did not load a group, and every save or delete redirects back to the list.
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
    public partial class UserGroupForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "UserGroup.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Update:
                    List();
                    // Edit follows List, so the edit form is shown together with the group and
                    // role lists.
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
        /// 显示用户组列表
        /// </summary>
        private void List()
        {
            HasPermission(ManageTaskType.UserGroupLoad);
            ComponentCollection<UserGroup> userGroups = UserGroupBiz.LoadAll();
            ComponentCollection<UserRole> userRoles = UserRoleBiz.LoadAll();
            Render(userGroups);
            Render(userRoles);
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.UserGroupEdit);
            UserGroup userGroup = LoadItem();
            // The group is rendered before the post-back check, so the form shows the loaded
            // group, or null for a new one.
            Render(userGroup);

            if (IsPostBack)
            {
                if (userGroup == null)
                    userGroup = new UserGroup();
                UserGroupBiz.Change(userGroup);
                UserGroupBiz.Save(userGroup);
                HttpUtility.Redirect("?");
            }
        }

        /// <summary>
        /// 删除操作处理
        /// </summary>
        private void Delete()
        {
            HasPermission(ManageTaskType.UserGroupDelete);
            UserGroup userGroup = LoadItem();
            UserGroupBiz.Delete(userGroup);
            HttpUtility.Redirect("?");
        }

        /// <summary>
        /// Shared by Edit and Delete to turn the Id request value into a group.
        /// </summary>
        private UserGroup LoadItem()
        {
            UserGroup userGroup = null;
            HttpParam<Int32> id = ServerContext.Id("Id");

            // Only an Id in the OK state loads a group; in every other state the result is null.
            if (id.State == HttpParamStateType.OK)
            {
                // 用户选择的ID
                userGroup = UserGroupBiz.Loadunsafe(id.Value);
            }

            return userGroup;

        }
    }
}
