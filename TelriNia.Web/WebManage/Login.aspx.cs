/*
 * Admin login page: on postback, AdminAccountBiz.Login processes the submission and the browser is
 * sent to the manage dashboard; a plain GET only shows the Login stylesheet.
 */
using System;
using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Framework.Utility;


namespace TelriNia.Web.WebManage
{
    public class LoginForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "Login.xslt";
            if (this.IsPostBack)
            {
                AdminAccountBiz.Login();
                HttpUtility.Redirect("/Manage/Default.aspx");
            }
        }
    }
}
