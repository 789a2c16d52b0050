/*
 * Static data-access wrapper for comments: each method forwards to the matching call on
 * BlogDataProvider.Instance() and returns its result unchanged, adding no checks, caching or
 * transactions. Its methods are internal, so only code in this assembly can call them.
 */
using System.Data.OleDb;

using TelriNia.Framework;
using TelriNia.Framework.Utility;
using TelriNia.Framework.Component;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;

namespace TelriNia.Core.DAO
{
    public static class CommentDao
    {

        internal static int Sum()
        {
            return BlogDataProvider.Instance().CommentSum();
        }

        /// <summary>
        /// The filter, its parameters and the page settings all travel in the PagingComponent,
        /// built the way SelectPaging in AdminAccountBiz builds one.
        /// </summary>
        internal static ComponentCollection<Comment> PagingWithCompact(PagingComponent page)
        {
            return BlogDataProvider.Instance().Paging<Comment>(page);
        }

        /// <summary>
        /// n is handed to the provider without any range check.
        /// </summary>
        internal static ComponentCollection<Comment> SelectLastRankTopN(int n)
        {
            return BlogDataProvider.Instance().CommentSelectLastRankTopN(n);
        }

        internal static int DeleteByBlogId(int blogId) 
        {
            return BlogDataProvider.Instance().CommentDeleteByBlogId(blogId);
        }

        internal static Comment SelectById(int id) 
        {
            return BlogDataProvider.Instance().CommentSelectById(id);
        }

        internal static int Insert(Comment value) 
        {
            return BlogDataProvider.Instance().CommentInsert(value);
        }

        internal static int UpdateById(Comment value) 
        {
            return BlogDataProvider.Instance().CommentUpdateById(value);
        }

        internal static int DeleteById(int id) 
        {
            return BlogDataProvider.Instance().CommentDeleteById(id);
        }
    }
}
