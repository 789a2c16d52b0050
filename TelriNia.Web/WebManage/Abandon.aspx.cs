/*
 * Admin sign-out: removes the session entry keyed by MasterPageBase.appPrefix plus "Admin", then
 * redirects to the site's Default.aspx.
 */
using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Framework.Utility;
using TelriNia.Framework.UI;


namespace TelriNia.Web.WebManage
{
    public class AbandonForm : ManagePage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            this.StyleSheet = "Login.xslt";
            ServerContext.Current.HttpContext.Session.Remove(MasterPageBase.appPrefix + "Admin");
            HttpUtility.Redirect("/Default.aspx");
        }
    }
}
