/*
 * Admin page for existing user accounts. Groups and roles are rendered before dispatch on every
 * request. The Action value then routes to Edit, Delete or the paged List. Edit only changes
 * accounts that already exist and reports UserNotExists otherwise. A saved edit is written to the
 * user log together with the account's previous name and TempTicket.
 */
using System;
using System.Web.UI;

using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Model;
using TelriNia.Core.Component;
using TelriNia.Core.Security;
using TelriNia.Core.Business;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 系统账户管理
    /// </summary>
    public class UserForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "User.xslt";

            // Rendered before the Action switch, so the edit view and the list both receive group
            // and role data.
            Render(UserGroupBiz.Current);
            Render(UserRoleBiz.Current);

            switch (ServerContext.Action)
            {
                case WebAction.Edit:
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
        /// 更改账户信息
        /// </summary>
        private void Edit()
        {
            HasPermission(ManageTaskType.UserEdit);

            StyleSheet = "UserChange.xslt";

            UserAccount user = null;

            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State == HttpParamStateType.OK)
            {
                user = UserAccountBiz.Loadunsafe(param.Value);
            }

            // Accounts cannot be created here. A missing or unknown Id is reported instead of
            // opening an empty form.
            if (user == null)
            {
                EXM.Throw(ErrorType.UserNotExists, "不存在的用户 , 请返回重新检查是否存在 ; 后台不允许增加用户 . ", false);
            }

            user.ElementName = "User";

            Render(user);

            if (IsPostBack)
            {
                // The old name and TempTicket are captured before Change runs. TempTicket is then
                // cleared before saving, so the saved account has an empty ticket, while the log
                // entry keeps the old one and the old name.
                string oldName = user.UserName;
                string oldTempTicket = user.TempTicket;
                user.TempTicket = string.Empty;

                UserAccountBiz.Change(user);

                UserAccountBiz.Save(user);

                // The log records the acting admin from AdminAccountBiz.Current and the target
                // account's new name, nickname and email.
                UserLogBiz.SaveLog(AdminAccountBiz.Current.UserName, oldTempTicket, user.Id, UserLogStyleType.UserChange,
                    UserLogStateType.Success, string.Format("用户管理 -  用户名: {0} , 呢称: {1} , 邮件地址: {2} ; 原被操作人: {3} ",
                    user.UserName, user.Nickname, user.Email, oldName));

                EXM.Throw(MessageType.DataSaveSuccess, "保存用户信息成功. ", false);
            }
        }

        /// <summary>
        /// 账户列表
        /// </summary>
        private void List()
        {
            HasPermission(ManageTaskType.UserLoad);

            Render(UserAccountBiz.MadePaging());
        }

        /// <summary>
        /// 删除账户
        /// </summary>
        private void Delete()
        {
            HasPermission(ManageTaskType.UserDelete);

            UserAccount user = null;

            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State == HttpParamStateType.OK)
            {
                user = UserAccountBiz.Loadunsafe(param.Value);
            }

            // An unknown or missing Id returns without deleting or redirecting.
            if (user == null) return;

            UserAccountBiz.Delete(user);

            HttpUtility.Redirect("User.aspx");

            EXM.Throw(MessageType.DataDeleteSuccess, "删除用户信息成功. ", true);
        }
    }
}
