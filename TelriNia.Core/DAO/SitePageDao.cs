/*
 * Data access for site pages, shaped like LinkDao. Each internal method gets
 * SystemDataProvider.Instance() on every call, forwards to one SitePage method and returns its
 * result as is.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Framework.Component;

namespace TelriNia.Core.DAO
{
    public static class SitePageDao
    {
        /// <summary>
        /// Generic paging with SitePage as the row type; the caller supplies the condition and its
        /// parameters on page.
        /// </summary>
        internal static ComponentCollection<SitePage> PagingWithCompact(PagingComponent page)
        {
            return SystemDataProvider.Instance().Paging<SitePage>(page);
        }

        #region 单对象数据模型

        internal static ComponentCollection<SitePage> SelectAutoPage()
        {
            return SystemDataProvider.Instance().SitePageAutoSelect();
        }

        /// <summary>
        /// Looks a page up by name rather than by numeric id; what a missing name returns depends
        /// on the provider.
        /// </summary>
        internal static SitePage SelectByName(string name)
        {
            return SystemDataProvider.Instance().SitePageSelectByName(name);
        }

        internal static SitePage SelectById(int id)
        {
            return SystemDataProvider.Instance().SitePageSelectById(id);
        }

        internal static int Insert(SitePage value)
        {
            return SystemDataProvider.Instance().SitePageInsert(value);
        }

        internal static int UpdateById(SitePage value)
        {
            return SystemDataProvider.Instance().SitePageUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return SystemDataProvider.Instance().SitePageDeleteById(id);
        }

        #endregion
    }
}
