/*
 * Admin page for the user activity log. The Delete action removes older records through
 * UserLogBiz.Delete and then returns to UserLog.aspx. Every other action shows a paged list, in
 * which stored passwords are masked unless the viewer holds a separate permission.
 */
using System;
using System.Web.UI;

using TelriNia.Framework.Utility;
using TelriNia.Framework.Component;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Component;
using TelriNia.Core.Business;
using TelriNia.Core.Security;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 用户活动日志
    /// </summary>
    public class UserLogForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "UserLog.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Delete: //清除旧记录
                    Delete();
                    break;
                default:
                    List();
                    break;
            }
        }

        /// <summary>
        /// 列出记录
        /// </summary>
        private void List()
        {
            HasPermission(ManageTaskType.UserLogLoad);

            ComponentCollection<UserLog> userLogs = UserLogBiz.MadePaging();

            // Masking is applied to the loaded page of entries before rendering. Without
            // UserLogPasswordLook, every UserPass on this page shows as [N/A].
            if (Authentication.HasPermissionAsBoolen(ManageTaskType.UserLogPasswordLook, CurrentUser).Equals(false))
            {
                foreach (UserLog userLog in userLogs)
                {
                    userLog.UserPass = "[N/A]";
                }
            }

            Render(userLogs);
            Render(AdminAccountBiz.Current);
        }

        /// <summary>
        /// 删除旧记录
        /// </summary>
        private void Delete()
        {
            HasPermission(ManageTaskType.UserLogDelete);

            // The value 120 is passed unchanged to UserLogBiz.Delete, which decides which records
            // count as old.
            UserLogBiz.Delete(120);

            HttpUtility.Redirect("UserLog.aspx");
        }
    }
}
