/*
 * Data access for links. Each internal method gets SystemDataProvider.Instance() on every call,
 * forwards one call to it and returns the result unchanged. LinkBiz is the caller here.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Framework.Component;

namespace TelriNia.Core.DAO
{
    public static class LinkDao
    {
        /// <summary>
        /// Runs the paging query described by page; LinkBiz.SelectPaging fills its Condition and
        /// OleParams.
        /// </summary>
        internal static ComponentCollection<Link> PagingWithCompact(PagingComponent page)
        {
            return SystemDataProvider.Instance().Paging<Link>(page);
        }

        #region 单对象数据模型

        internal static ComponentCollection<Link> SelectByChannelId(int channelId)
        {
            return SystemDataProvider.Instance().LinkSelectByChannelId(channelId);
        }

        internal static ComponentCollection<Link> SelectAll()
        {
            return SystemDataProvider.Instance().LinkSelectAll();
        }

        internal static Link SelectById(int id)
        {
            return SystemDataProvider.Instance().LinkSelectById(id);
        }

        /// <summary>
        /// The int results of Insert, UpdateById and DeleteById come straight from the provider;
        /// LinkBiz ignores them.
        /// </summary>
        internal static int Insert(Link value)
        {
            return SystemDataProvider.Instance().LinkInsert(value);
        }

        internal static int UpdateById(Link value)
        {
            return SystemDataProvider.Instance().LinkUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return SystemDataProvider.Instance().LinkDeleteById(id);
        }

        #endregion
    }
}
