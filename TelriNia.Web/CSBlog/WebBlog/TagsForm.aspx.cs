/*
 * Loads every tag and renders the whole collection through the Blog/Tags.xslt template.
 */
using System;

using TelriNia.Core.Business;
using TelriNia.Core.UI;

namespace TelriNia.Web.CSBlog.WebBlog
{
    public partial class TagsForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/Tags.xslt";
            var tags = TagBiz.LoadAll();
            Render(tags); // 装载分类签
        }
    }
}
