/*
 * Error page that only selects the GenericError.xslt stylesheet on load and renders nothing else.
 */
using System;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;


namespace TelriNia.Web.CSBlog
{
    public class GenericErrorForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "GenericError.xslt";
        }
    }
}
