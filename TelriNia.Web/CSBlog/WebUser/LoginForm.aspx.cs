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

namespace TelriNia.Web.CSBlog.WebUser
{
    /// <summary>
    /// 登录支持
    /// </summary>
    /// <remarks>
    /// 不论是否已经登陆或未登陆均会进入此页面。
    /// </remarks>
    public partial class LoginForm : MasterPage
    {
        /// <summary>
        ///  装载控件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every request sets the login template first; the sign-out path redirects before
            // anything is rendered.
            StyleSheet = "User/Login.xslt";

            // Sign-out is checked before the post-back branch, so a sign-out request never reaches
            // the login call.
            if (ServerContext.Action == WebAction.Quit) 
            {
                UserAccountBiz.Logout();

                // 退出登录后跳转到首页
                Framework.Utility.HttpUtility.Redirect("/Default.aspx");
            }

            // Reaching the render line means Login returned without throwing, so the rendered user
            // is the one just signed in.
            if (IsPostBack)
            {
                // 默认执行登录操作
                UserAccountBiz.Login();

                // 如果执行此处表示登录成功，输出用户账户信息
                Render(ServerContext.Current.User);

                // 登录成功后，弹出提示信息，并执行跳转
                // 暂时发送Url跳转信号，在非AJAX环境下执行
                EXM.Throw(MessageType.UserLoginSucceed, true);
            }
        }
    }
}
