/*
 * On a post back, registers a new user when the site configuration allows registration; when it
 * does not, UserRegisterIsClosed is raised. The new account is passed to Register and saved, a
 * registration log entry is written, and the stored user-count statistic is refreshed before a
 * success message is raised.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.Model;
using TelriNia.Core.UI;
using TelriNia.Framework.Component;

namespace TelriNia.Web.CSBlog.WebUser
{
    /// <summary>
    /// 注册支持
    /// </summary>
    public partial class RegisterForm : MasterPage
    {
        /// <summary>
        /// 装载控件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "User/Register.xslt";
            if (!SettingBiz.Config.IsAllowReg)
                EXM.Throw(ErrorType.UserRegisterIsClosed, true);

            if (IsPostBack)
            {
                UserAccount user = new UserAccount(); 
                
                UserAccountBiz.Register(user);
                UserAccountBiz.Save(user);
                // The account is read back by user name to get its Id for the log, so Save has to
                // run first.
                UserLogBiz.SaveLog(user.UserName, user.TempTicket,
                    UserAccountBiz.LoadByUsername(user.UserName).Id,
                    UserLogStyleType.Register, UserLogStateType.Success, 
                    String.Format("用户注册 -  用户呢称: {0}", user.Nickname) );
                
                user.TempTicket = ""; // 清除临时的客户端Cookie，已经永久保存了。

                // 注册成功后需要更新系统统计数据
                StatisticBiz.Current.Users = UserAccountBiz.Count;
                // The user count is recomputed from the account total rather than incremented, and
                // then saved.
                StatisticBiz.Save();

                // 注册成功后，弹出提示信息，并执行跳转
                // 暂时发送Url跳转信号，在非AJAX环境下执行
                EXM.Throw(MessageType.RegisterSuccess, true);
            }       
        }
    }
}
