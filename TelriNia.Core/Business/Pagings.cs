/*
 * Builds a new PagingComponent preset for each listing table, setting the table name, an ORDER BY
 * fragment and the page index taken from the current request's ServerContext. Each getter returns
 * a new instance, so a caller such as SitePageBiz.SelectPaging can set Condition, OleParams and
 * UrlParams on it without changing what other callers get. Only Category (a fixed 200), Blog and
 * Comment (both read from SettingBiz.Config) set PageSize. The other presets keep
 * PagingComponent's own default.
 */
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
namespace TelriNia.Core.Business
{
    public static class Pagings
    {
        /// <summary>
        /// Sorts links by ChannelId, then Orders, then Id. The Id key keeps rows with equal
        /// ChannelId and Orders in a fixed order from page to page.
        /// </summary>
        public static PagingComponent Link
        {
            get
            {
                return new PagingComponent
                {
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [Link] ",
                    OrderBy = " ChannelId asc,Orders asc,Id asc "
                };
            }
        }

        /// <summary>
        /// Uses a fixed page size of 200. Sorting by ChannelId and then ParentId keeps the sibling
        /// categories of each channel next to each other, with Orders and Id deciding the order
        /// within them.
        /// </summary>
        public static PagingComponent Category
        {
            get
            {
                return new PagingComponent
                {
                    PageSize = 200,
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [Category] ",
                    OrderBy = " ChannelId asc, ParentId asc, Orders asc ,Id asc "
                };
            }
        }

        public static PagingComponent SitePage
        {
            get
            {
                return new PagingComponent
                {
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [SitePage] ",
                    OrderBy = " Mode asc, Orders asc, Id asc "
                };
            }
        }

        /// <summary>
        /// Rows with a higher TopLevel come first, and within each level the highest Id comes
        /// first. The page size is read from SettingBiz.Config each time this preset is built.
        /// </summary>
        public static PagingComponent Blog
        {
            get
            {
                return new PagingComponent
                {
                    PageSize = SettingBiz.Config.PageSize,
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [Blog] ",
                    OrderBy = " TopLevel desc, Id desc "
                };
            }
        }

        /// <summary>
        /// Takes its page size from CommentPageSize, not the general PageSize that Blog uses, and
        /// lists the newest Id first.
        /// </summary>
        public static PagingComponent Comment
        {
            get
            {
                return new PagingComponent
                {
                    PageSize = SettingBiz.Config.CommentPageSize,
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [Comment] ",
                    OrderBy = " Id desc "
                };
            }
        }

        public static PagingComponent UserAccount
        {
            get
            {
                return new PagingComponent
                {
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [UserAccount] ",
                    OrderBy = " Id desc "
                };
            }
        }

        /// <summary>
        /// Sorts by ascending Id, while the UserAccount and UserLog presets list the newest Id
        /// first.
        /// </summary>
        public static PagingComponent AdminAccount
        {
            get
            {
                return new PagingComponent
                {
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [AdminAccount] ",
                    OrderBy = " Id asc "
                };
            }
        }

        public static PagingComponent UserLog
        {
            get
            {
                return new PagingComponent
                {
                    PageIndex = ServerContext.Current.PageIndex,
                    Table = " [UserLog] ",
                    OrderBy = " Id desc "
                };
            }
        }
    }
}
