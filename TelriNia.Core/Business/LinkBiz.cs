/*
 * Business operations for links, built on LinkDao for storage. An edit goes through Change, which
 * copies posted form fields onto a Link, and then Save, which inserts or updates according to Id.
 * SaveCache rebuilds the cached XML from every stored link. MadePaging turns query-string filters
 * into a parameterized condition on a paging component and passes it to LinkDao.PagingWithCompact.
 */
using System.Text;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Data.Ole;

namespace TelriNia.Core.Business
{
    public static class LinkBiz
    {
        /// <summary>
        /// Uses the same lookup as Loadunsafe. A missing link, including any id below 1, is
        /// reported as ContentNotFound through EXM.Throw rather than returned as null.
        /// </summary>
        public static Link Load(int id)
        {
            Link link = Loadunsafe(id);
            if (link == null) { EXM.Throw(ErrorType.ContentNotFound, true); }
            return link;
        }

        public static Link Loadunsafe(int id)
        {
            // An id below 1 returns null without calling the database.
            if (id < 1)
                return null;

            return LinkDao.SelectById(id);
        }

        public static void Delete(Link link)
        {
            LinkDao.DeleteById(link.Id);
        }

        private static void Delete(int id)
        {
            LinkDao.DeleteById(id);
        }

        public static void Change(Link link)
        {
            // Every value comes from the current request's posted form, not from the link
            // argument. The link's own Id is left as it is, so Save later chooses between insert
            // and update from whatever Id the caller loaded.
            HttpParamHelper param = ServerContext.Current.Params;
            HttpParam<int> id = param.Form["Id"].ToInt32();
            HttpParam<int> channelId = param.Form["ChannelId"].ToInt32(0);
            HttpParam<string> logoUrl = param.Form["LogoUrl"].ToString(string.Empty);
            HttpParam<string> name = param.Form["Name"].ToString(1, 50);
            HttpParam<int> orders = param.Form["Orders"].ToInt32(0);
            HttpParam<string> title = param.Form["Title"].ToString(string.Empty);
            HttpParam<string> url = param.Form["Url"].ToString(5, 200);

            // Only Name and Url are checked. The other fields take the defaults given to their
            // readers: 0 for ChannelId and Orders, and an empty string for Title and LogoUrl.
            if (name.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "友情链接必须一个名称", false);
            }
            if (url.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "友情链接必须要有一个外部链接", false);
            }
            link.ChannelId = channelId.Value;
            link.Name = name.Value;
            link.Url = url.Value;
            link.Orders = orders.Value;
            link.Title = title.Value;
            link.LogoUrl = logoUrl.Value;
        }

        public static void Save(Link link)
        {
            // Id 0 marks a link that is not stored yet. Any other value, including a negative one,
            // goes to UpdateById.
            if (link.Id == 0)
            {
                LinkDao.Insert(link);
            }
            else
            {
                LinkDao.UpdateById(link);
            }
        }

        public static ComponentCollection<Link> LoadAll()
        {
            return LinkDao.SelectAll();
        }

        public static ComponentCollection<Link> LoadByChannelId(int channelId)
        {
            return LinkDao.SelectByChannelId(channelId);
        }

        public static void SaveCache()
        {
            // The cache is built from a fresh LoadAll, so it reflects the database at the moment
            // of the call. Link.xslt is the stylesheet and Links.xml the output name given to the
            // cache builder.
            CacheContext contex = new CacheContext();
            contex.Components.Add(LoadAll());
            contex.StyleSheet = "Link.xslt";

            CacheBuilderProvider.Instance().TransformToXmlFile(contex, "Links.xml");
        }

        public static ComponentCollection<Link> MadePaging()
        {
            // Each filter is read from the query string and wrapped by WithParam. SelectPaging
            // skips any filter that did not parse.
            HttpParamHelper param = ServerContext.Current.Params;

            return SelectPaging(new LinkSearchParam
            {

                Id          = param.QueryString["Id"].ToId().WithParam(),
                ChannelId   = param.QueryString["ChannelId"].ToInt32().WithParam(),
                Name        = param.QueryString["Name"].ToString().WithParam(),
                Title       = param.QueryString["Title"].ToString().WithParam()

            });
        }

        private static ComponentCollection<Link> SelectPaging(LinkSearchParam param)
        {
            PagingComponent page = Pagings.Link;
            // " 1=1 " is always true, so every later clause can begin with "and" whether or not an
            // earlier clause was added. For example, filtering on Name and ChannelId gives " 1=1
            // and Name = @Name  and ChannelId = @ChannelId ".
            StringBuilder querySql = new StringBuilder(" 1=1 ");

            #region Query Conditions

            // A filter applies only when it is present and its State is OK. OleDb binds parameters
            // by position, so each clause adds its parameter right after its placeholder, which
            // keeps the two in the same order.
            if (param.Name != null && param.Name.State == HttpParamStateType.OK)
            {
                querySql.Append(" and Name = @Name ");
                page.OleParams.Add("@Name", System.Data.OleDb.OleDbType.VarWChar).Value = param.Name.Value;
                page.UrlParams.Add(param.Name);
            }
            if (param.Title != null && param.Title.State == HttpParamStateType.OK)
            {
                // This clause has no leading space, but the text before it always ends with one.
                // The wildcards are added on the database side, so any title containing the value
                // matches.
                querySql.Append("and Title like  '%' + @Title +  '%' ");
                page.OleParams.Add("@Title", System.Data.OleDb.OleDbType.VarWChar).Value = param.Title.Value;
                page.UrlParams.Add(param.Title);
            }
            if (param.Id != null && param.Id.State == HttpParamStateType.OK)
            {
                querySql.Append(" and Id = @Id ");
                page.OleParams.Add("@Id", System.Data.OleDb.OleDbType.Integer).Value = param.Id.Value;
                page.UrlParams.Add(param.Id);
            }
            if (param.ChannelId != null && param.ChannelId.State == HttpParamStateType.OK)
            {
                querySql.Append(" and ChannelId = @ChannelId ");
                page.OleParams.Add("@ChannelId", System.Data.OleDb.OleDbType.Integer).Value = param.ChannelId.Value;
                page.UrlParams.Add(param.ChannelId);
            }
            #endregion

            page.Condition = querySql.ToString();
            return LinkDao.PagingWithCompact(page);
        }
    }
}
