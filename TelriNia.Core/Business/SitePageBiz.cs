/*
 * Handles site pages for the business layer: it turns posted form fields into a SitePage, loads,
 * saves and deletes pages through SitePageDao, and builds filtered, paged lists from query-string
 * values. To edit a page, call Change to copy the form onto the entity and then Save, which
 * inserts when Id is 0 and updates otherwise. LoadPages and SelectPaging both set Html to an empty
 * string on every returned item. The static pages field backs Current, and within this class the
 * only code that assigns it is Clear, which sets it to null.
 */
using System;
using System.Data.OleDb;
using System.Text;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Business
{
    public static class SitePageBiz
    {
        /// <summary>
        /// Returns the static collection as it is, which is null after Clear.
        /// </summary>
        public static ComponentCollection<SitePage> Current
        {
            get
            {
                return pages;
            }
        }

        public static void Clear()
        {
            pages = null;
        }

        /// <summary>
        /// Copies the posted fields onto the given entity and sets UpdateDate to local time. It
        /// does not persist anything, so the caller must call Save afterwards.
        /// </summary>
        public static void Change(SitePage sitepage)
        {
            HttpParamHelper param = ServerContext.Current.Params;

            // The arguments give fallbacks: an empty string for Html and Url, the default
            // PageModeStyle for Mode and 0 for Orders. Name and Title use the bounded ToString(1,
            // 20), and only those two are checked below.
            var html = param.Form["Html"].ToString(string.Empty);
            var name = param.Form["Name"].ToString(1, 20);
            var title = param.Form["Title"].ToString(1, 20);
            var url = param.Form["Url"].ToString(string.Empty);
            var mode = param.Form["Mode"].ToEnum(default(PageModeStyle));
            var orders = param.Form["Orders"].ToInt32(0);

            // Title is checked before Name, so when both are invalid the title message is the one
            // passed to EXM.Throw first.
            if (title.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "必须有一个2~20字的显示名", false);
            }
            if (name.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.OperateDenied, "必须有一个2~20字的页名", false);
            }

            sitepage.Name = name.Value;
            sitepage.Title = title.Value;
            sitepage.Url = url.Value;
            sitepage.Html = html.Value;
            sitepage.Mode = mode.Value;
            sitepage.Orders = orders.Value;
            sitepage.UpdateDate = DateTime.Now;
        }

        /// <summary>
        /// Calls the DAO directly, with no null check and no EXM.Throw, unlike the Load(int)
        /// overload.
        /// </summary>
        public static SitePage Load(string name)
        {
            return SitePageDao.SelectByName(name);
        }

        /// <summary>
        /// Any id below 1 reaches this point as null from LoadUnsafe, so it is reported as
        /// ContentNotFound, the same as an id with no matching row.
        /// </summary>
        public static SitePage Load(int id)
        {
            var entity = LoadUnsafe(id);
            if (entity == null)
            {
                EXM.Throw(ErrorType.ContentNotFound, true);
            }

            return entity;
        }

        public static SitePage LoadUnsafe(int id)
        {
            // Returns null for ids of 0 or less without querying the database.
            if (id < 1)
            {
                return null;
            }

            return SitePageDao.SelectById(id);
        }

        public static void Save(SitePage sitePage)
        {
            if (sitePage == null)
            {
                return;
            }
            // Id 0 marks a new page. Any other value, including a negative one, goes to
            // UpdateById.
            if (sitePage.Id == 0)
            {
                SitePageDao.Insert(sitePage);
            }
            else
            {
                SitePageDao.UpdateById(sitePage);
            }
        }

        public static void Delete(SitePage sitePage)
        {
            if (sitePage == null)
            {
                return;
            }

            SitePageDao.DeleteById(sitePage.Id);
        }

        public static ComponentCollection<SitePage> LoadPages()
        {
            // Callers that need a page's content must load it again by id or name, because every
            // item here ends up with an empty Html.
            var entities = SitePageDao.SelectAutoPage();
            foreach (var item in entities)
            {
                // html字段太大
                item.Html = string.Empty;
            }

            return entities;
        }

        public static ComponentCollection<SitePage> MadePaging()
        {
            HttpParamHelper param = ServerContext.Current.Params;

            // Each query-string value is wrapped with WithParam. SelectPaging adds a filter only
            // for values whose State is OK.
            return SelectPaging(new SitePageSearchParam
            {
                Id = param.QueryString["Id"].ToId().WithParam(),
                Name = param.QueryString["Name"].ToString().WithParam(),
                Title = param.QueryString["Title"].ToString().WithParam(),
                Mode = param.QueryString["Mode"].ToEnum<PageModeStyle>().WithParam(),
            });
        }
        private static ComponentCollection<SitePage> SelectPaging(SitePageSearchParam param)
        {
            PagingComponent page = Pagings.SitePage;

            // Starting with 1=1 lets every filter be appended with "and". For example, filtering
            // by Name and Mode gives " 1=1  and Name = @Name  and Mode = @Mode ". OleDb binds
            // parameters by position, not by name, so each OleParams.Add must run in the same
            // order as its placeholder is appended.
            StringBuilder where = new StringBuilder(" 1=1 ");
            if (param.Name != null && param.Name.State == HttpParamStateType.OK)
            {
                where.Append(" and Name = @Name ");
                page.OleParams.Add("@Name", OleDbType.VarWChar).Value = param.Name.Value;
                page.UrlParams.Add(param.Name);
            }

            if (param.Title != null && param.Title.State == HttpParamStateType.OK)
            {
                where.Append("and Title like  '%' + @Title +  '%' ");
                page.OleParams.Add("@Title", OleDbType.VarWChar).Value = param.Title.Value;
                page.UrlParams.Add(param.Title);
            }

            if (param.Id != null && param.Id.State == HttpParamStateType.OK)
            {
                where.Append(" and Id = @Id ");
                page.OleParams.Add("@Id", OleDbType.Integer).Value = param.Id.Value;
                page.UrlParams.Add(param.Id);
            }

            if (param.Mode != null && param.Mode.State == HttpParamStateType.OK)
            {
                where.Append(" and Mode = @Mode ");
                // Mode is bound as TinyInt, so the enum value has to fit that column type.
                page.OleParams.Add("@Mode", OleDbType.TinyInt).Value = param.Mode.Value;
                page.UrlParams.Add(param.Mode);
            }

            page.Condition = where.ToString();

            // As in LoadPages, Html is set to an empty string on every paged item before the list
            // is returned.
            var entities = SitePageDao.PagingWithCompact(page);
            foreach (var item in entities)
            {
                item.Html = string.Empty;
            }

            return entities;
        }

        private static ComponentCollection<SitePage> pages;
    }
}
