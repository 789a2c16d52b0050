using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;


namespace TelriNia.Core.DAO
{
    /// <summary>
    /// Static pass-through to BlogDataProvider. Its methods return the same null and count values
    /// the provider does.
    /// </summary>
    public static class BlogDao
    {
        #region 关系查询
        /// <summary>
        /// 相关查询
        /// </summary>
        /// <param name="blog"></param>
        /// <param name="topN"></param>
        /// <returns></returns>
        internal static ComponentCollection<Blog> RelationalSelect(Blog blog, int topN)
        {
            // Returns null when the post has no tags or topN is 0.
            return BlogDataProvider.Instance().BlogRelationalSelect(blog, topN);
        }
        #endregion

        #region 组合查询
        /// <summary>
        /// 查询所有 Tags 
        /// </summary>
        /// <returns></returns>
        internal static List<string> SelectAllTags()
        {
            // Each entry starts with a comma, one entry for each post.
            return BlogDataProvider.Instance().BlogSelectAllTags();
        }

        #endregion

        #region 自动生成
        /// <summary>
        /// 【自动生成】读取 Blog 记录集统计
        /// </summary>
        /// <returns>Blog 的记录总数</returns>
        internal static int Sum()
        {
            return BlogDataProvider.Instance().BlogSum();
        }

        /// <summary>
        /// 【自动生成】更新评论条数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static int UpdateCommentsById(int id)
        {
            // Recounts the comments before writing the total, so this needs two database calls.
            return BlogDataProvider.Instance().BlogUpdateCommentsById(id);
        }

        /// <summary>
        /// 【自动生成】根据分类统计 Blog 记录集
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns>Blog 的记录总数</returns>
        internal static int CountByCategoryId(int categoryId)
        {
            return BlogDataProvider.Instance().BlogCountByCategoryId(categoryId);
        }

        /// <summary>
        /// 【自动生成】查询 Blog 表分页大量记录集
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        internal static ComponentCollection<Blog> PagingWithCompact(PagingComponent page)
        {
            // Paging is handled by the base provider, using the settings in page.
            return BlogDataProvider.Instance().Paging<Blog>(page);
        }

        /// <summary>
        /// 查询头N条热门记录
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        internal static ComponentCollection<Blog> SelectHotRankByTopN(int n)
        {
            return BlogDataProvider.Instance().BlogSelectHotRankTopN(n);
        }

        /// <summary>
        /// 更新访问量
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static int UpdateHitById(int id)
        {
            return BlogDataProvider.Instance().BlogUpdateHitsById(id);
        }

        /// <summary>
        /// 【自动生成】按主键查询 Blog 记录集 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static Blog SelectById(int id)
        {
            return BlogDataProvider.Instance().BlogSelectById(id);
        }

        /// <summary>
        /// 【自动生成】插入 Blog 记录集 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int Insert(Blog value)
        {
            // Returns the affected row count, not the new Id.
            return BlogDataProvider.Instance().BlogInsert(value);
        }

        /// <summary>
        /// 【自动生成】按主键修改 Blog 记录集
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int UpdateById(Blog value)
        {
            return BlogDataProvider.Instance().BlogUpdateById(value);
        }

        /// <summary>
        /// 【自动生成】按主键删除 Blog 记录集
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static int DeleteById(int id)
        {
            return BlogDataProvider.Instance().BlogDeleteById(id);
        }

        #endregion
    }
}
