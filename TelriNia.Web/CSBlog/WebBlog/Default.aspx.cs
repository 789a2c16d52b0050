/*
 * Blog home page: selects the Blog/Default stylesheet and renders the paged blog list built by
 * BlogBiz.MadePaging.
 */
using System;
using TelriNia;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Framework.UI;


namespace TelriNia.Web.CSBlog.WebBlog
{
    public class DefaultForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "Blog/Default.xslt";
            this.Render(BlogBiz.MadePaging());
        }
    }
}
