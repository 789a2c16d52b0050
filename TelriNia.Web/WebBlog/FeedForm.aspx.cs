/*
 * Builds the blog feed. The current categories and one page of entries, sized by the configured
 * list page size, are rendered through Blog/Feed.xslt and sent as XML.
 */
using System;

using TelriNia.Core.Business;
using TelriNia.Core.UI;

namespace TelriNia.Web.WebBlog
{
    public partial class FeedForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/Feed.xslt";
            
            var categories = CategoryBiz.Current;
            var blogs = BlogBiz.MadePaging(SettingBiz.Config.ListPageSize);

            Render(categories);
            Render(blogs);

            // The output is served as XML.
            Response.ContentType = "text/xml";
        }
    }
}
