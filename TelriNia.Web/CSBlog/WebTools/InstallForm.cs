/*
 * Rebuilds the site's stored data in one pass: settings, links, category counts, the hot-blog and
 * latest-comment rankings, and finally the category file cache. It then writes a link to
 * /Default.aspx.
 */
using System;
using System.Web.UI;
using System.Web;

using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;

namespace TelriNia.Web.CSBlog.WebTools
{
    /// <summary>
    /// 安装文件
    /// </summary>
    public class InstallForm : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            SettingBiz.SaveCache();
            LinkBiz.SaveCache();
            CategoryBiz.UpdateBlogCategoryCount();
            BlogBiz.SaveHotRankCache();
            CommentBiz.SaveLastRankCache();
            // Runs after UpdateBlogCategoryCount, so the category file is written from the
            // recounted figures.
            CategoryBiz.SaveCacheToFile();

            Response.Write("站点安装成功,请使用!<br/> <a href='/Default.aspx'>开始使用</a>");
        }
    }
}
