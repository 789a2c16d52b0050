/*
 * Loads every tag with TagBiz.LoadAll and renders the whole collection through the
 * Blog/TagCloud.xslt stylesheet, with no paging or filtering.
 */
using System;

using TelriNia.Framework.Component;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.CSBlog.WebBlog
{
    /// <summary>
    /// 标签云
    /// </summary>
    public class TagCloudForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Blog/TagCloud.xslt";

            ComponentCollection<Tag> tags = TagBiz.LoadAll();
            Render(tags);
        }
    }
}
