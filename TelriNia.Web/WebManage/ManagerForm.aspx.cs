/*
 * Administers administrator accounts. The default action lists the paged accounts together with
 * the user groups and roles; Update lists and then opens one account for editing; Delete removes
 * the account named by Id. Each step checks its own permission first, and saving or deleting
 * redirects to this page's bare list URL.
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
    public partial class ManagerForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Manager.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Update:
                    // List runs before Edit, so the edit view also carries the groups, roles and
                    // account list.
                    List();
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

        private void List()
        {
            HasPermission(ManageTaskType.ManagerLoad);
            ComponentCollection<AdminAccount> admins = AdminAccountBiz.MadePaging();
            Render(UserGroupBiz.Current);
            Render(UserRoleBiz.Current);
            Render(admins);
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.ManagerEdit);
            AdminAccount adminAccount = null;
            HttpParam<Int32> id = ServerContext.Id("Id");

            if (id.State == HttpParamStateType.OK)
            {
                // 用户选择的ID
                adminAccount = AdminAccountBiz.Loadunsafe(id.Value);
            }

            if (IsPostBack)
            {
                // A post back without an OK-state Id creates a new account instead of editing one.
                if (adminAccount == null)
                    adminAccount = new AdminAccount();

                AdminAccountBiz.Change(adminAccount);
                AdminAccountBiz.Save(adminAccount);
                // The redirect ends the response, so the message below is never shown.
                HttpUtility.Redirect("?");
                EXM.Throw(MessageType.DataSaveSuccess, "保存管理员信息成功. ", false);
            }

            // This line is reached only without a post back, since a post back redirects; with no
            // usable Id a null account is rendered.
            Render(adminAccount);
        }

        /// <summary>
        /// 删除操作处理
        /// </summary>
        private void Delete()
        {
            HasPermission(ManageTaskType.ManagerDelete);
            // Delete builds an account holding only the Id; without an OK-state Id it keeps the
            // default Id.
            AdminAccount account = new AdminAccount();
            HttpParam<Int32> id = ServerContext.Id("Id");

            if (id.State == HttpParamStateType.OK)
                account.Id = id.Value;

            AdminAccountBiz.Delete(account);
            HttpUtility.Redirect("?");
        }
    }
}
