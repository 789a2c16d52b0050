/*
 * Admin page for rebuilding or clearing cached data. The Action query-string value picks one
 * operation. Each operation calls a single Biz cache method and then reports a fixed success
 * message through EXM.Throw. Any Action value not listed, or no value at all, runs no operation
 * and leaves only the Cache.xslt view.
 */
using System;
using System.Web.UI;

using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 缓存管理界面
    /// </summary>
    public class CacheForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Cache.xslt";

            // Both CacheManage and SettingEdit are checked before any operation is chosen.
            HasPermission(ManageTaskType.CacheManage);
            HasPermission(ManageTaskType.SettingEdit);

            // Matched against exact strings, so a value must equal a case label character for
            // character to run an operation.
            switch (Request.QueryString["Action"])
            {
                case "UserSetting":
                    ClearUserRoleAndGroup();
                    break;
                case "BlogHot":
                    ClearHotBlog();
                    break;
                case "LastComment":
                    ClearLastComment();
                    break;
                case "Config":
                    ClearWebConfig();
                    break;
                case "Category":
                    ClearCategory();
                    break;
                case "Link":
                    ClearLink();
                    break;
                case "BlogCategoryCount":
                    UpdateBlogCategoryCount();
                    break;
                case "TagReload":
                    TagReload();
                    break;
                default:
                    break;
            }
        }

        private void TagReload()
        {
            TagBiz.AutoCorrect();

            EXM.Throw(MessageType.DataUpdateSuccess, "Blog的Tags已经重新计算并更新.", false);
        }

        private void UpdateBlogCategoryCount()
        {
            CategoryBiz.UpdateBlogCategoryCount();
            // Recounting comes before SaveCacheToFile, so the file cache holds the new counts.
            // InstallForm uses the same order.
            CategoryBiz.SaveCacheToFile();

            EXM.Throw(MessageType.DataUpdateSuccess, "Blog分类统计已完成,并自动生成了文件缓存.", false);
        }

        private void ClearLink()
        {
            LinkBiz.SaveCache();

            EXM.Throw(MessageType.DataUpdateSuccess, "所有友情链接文件缓存已经生成.", false);
        }

        private void ClearCategory()
        {
            CategoryBiz.SaveCacheToFile();

            EXM.Throw(MessageType.DataUpdateSuccess, "所有分类文件缓存已经生成.", false);
        }

        private void ClearWebConfig()
        {
            SettingBiz.SaveCache();

            EXM.Throw(MessageType.DataUpdateSuccess, "站点配置及自动导航文件缓存已经生成.", false);

        }

        private void ClearLastComment()
        {
            CommentBiz.SaveLastRankCache();

            EXM.Throw(MessageType.DataUpdateSuccess, "最新评论文件缓存已经生成.", false);
        }

        private void ClearHotBlog()
        {
            BlogBiz.SaveHotRankCache();

            EXM.Throw(MessageType.DataUpdateSuccess, "热门博客文章的文件缓存已经生成.", false);
        }

        private void ClearUserRoleAndGroup()
        {
            // Unlike the other actions, this one rebuilds nothing. It clears the role and group
            // caches and leaves them to be regenerated.
            UserRoleBiz.Clear();
            UserGroupBiz.Clear();

            EXM.Throw(MessageType.DataUpdateSuccess, "用户组和角色缓存已清除,系统会自动重新生成.", false);
        }
    }
}
