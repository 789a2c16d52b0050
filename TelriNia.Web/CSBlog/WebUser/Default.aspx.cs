/*
 * Shows the signed-in user's own account page. Page_Load stores the request action as the Action
 * variable, then calls Edit or List. Both render the account from MyInfo, its group and that
 * group's role, and List also renders the user's log entries. Each path reads MyInfo, so each
 * depends on its ContentNotFound check.
 */
using System;
using TelriNia;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Component;
using TelriNia.Core.Business;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;
using TelriNia.Framework.UI;


namespace TelriNia.Web.CSBlog.WebUser
{
    public class DefaultForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "User/Default.xslt";

            WebAction action = this.ServerContext.Action;
            this.ServerContext.Variables.Add("Action", action);
            // Any action other than Edit, including none, falls through to the list view.
            switch (action)
            {
                case WebAction.Edit:
                    this.Edit();
                    break;
                default:
                    this.List();
                    break;
            }
        }


        #region 业务
        private void Edit()
        {
            string tab = this.Request.QueryString["Tab"];
            // Tab is passed on only when present and non-empty, so otherwise the stylesheet sees
            // no Tab variable.
            if (!string.IsNullOrEmpty(tab))
            {
                this.ServerContext.Variables.Add("Tab", tab);
            }

            UserAccount account = this.MyInfo;
            UserGroup group = UserGroupBiz.GetById(account.GroupId);
            // The role is found through the group, so the account's GroupId must resolve before
            // RoleId can be read.
            UserRole role = UserRoleBiz.GetById(group.RoleId);

            this.Render(account);
            this.Render(group);
            this.Render(role);
        }

        private void List()
        {
            UserAccount account = this.MyInfo;
            UserGroup group = UserGroupBiz.GetById(account.GroupId);
            UserRole role = UserRoleBiz.GetById(group.RoleId);
            // Logs are fetched by the same account Id that the profile was loaded with.
            ComponentCollection<UserLog> logList = UserLogBiz.LoadByUserId(account.Id);

            this.Render(account);
            this.Render(group);
            this.Render(role);
            this.Render(logList);
        }

        private UserAccount MyInfo
        {
            get
            {
                int accountId = this.ServerContext.User.Id;
                UserAccount account = UserAccountBiz.Loadunsafe(accountId);
                // This stops with ContentNotFound before ElementName is set, which would otherwise
                // fail on a null account.
                if (account == null)
                {
                    EXM.Throw(ErrorType.ContentNotFound, true);
                }
                // This is set on every access, so the account each caller renders carries the
                // element name MyAccountInfo.
                account.ElementName = "MyAccountInfo";
                return account;
            }
        }
        #endregion
    }
}
