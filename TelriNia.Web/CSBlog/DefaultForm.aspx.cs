/*
 * Renders the paged list of blog entries from BlogBiz.MadePaging through the Blog/Default.xslt
 * template.
 */
using System;

using TelriNia.Core.Business;
using TelriNia.Core.UI;

namespace TelriNia.Web.CSBlog
{
    public partial class DefaultForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/Default.xslt";
            Render(BlogBiz.MadePaging());
        }
    }
}
