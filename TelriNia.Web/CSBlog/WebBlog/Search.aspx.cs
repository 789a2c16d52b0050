/*
 * Blog search page: makes the same paging call as the blog home page but renders it through the
 * Blog/Search stylesheet.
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
    public class SearchForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "Blog/Search.xslt";
            this.Render(BlogBiz.MadePaging());
        }
    }
}
