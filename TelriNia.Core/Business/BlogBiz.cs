/*
 * Runs blog post operations for the web layer: loading a post while counting a hit, filling a Blog
 * from posted form fields, saving or deleting it, and building paged searches from the query
 * string. Request data flows from ServerContext params into either a Blog or a BlogSearchParam,
 * and then on to BlogDao. Change fills the object that Save then writes. Both Save and Delete end
 * in Update, which refreshes the site statistics, the category counts and the hot-rank XML cache
 * so they follow the blog table.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Business
{
    public static class BlogBiz
    {
        #region Load (-)
        /// <summary>
        /// 获得文章的数据帮助类
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>数据帮助类</returns>
        public static Blog Load(int id)
        {
            // The hit counter is bumped before the lookup, so the update call runs even for an id
            // that then turns out to be missing and throws.
            BlogDao.UpdateHitById(id);

            Blog blog = Loadunsafe(id);
            // A missing post raises ContentNotFound with the redirect flag set; Loadunsafe is the
            // variant that returns null instead.
            if (blog == null)
                EXM.Throw(ErrorType.ContentNotFound, true);
            return blog;
        }

        public static Blog Loadunsafe(int id)
        {
            // Ids below 1 return null without a database call; for example, 0 is the id of a post
            // not yet saved.
            if (id < 1)
                return null;
            return BlogDao.SelectById(id);
        }
        #endregion

        #region Select (-)
        public static int CountByCategoryId(int categoryId)
        {
            return BlogDao.CountByCategoryId(categoryId);
        }

        /// <summary>
        /// 进行文章组件化处理
        /// </summary>
        /// <param name="blog"></param>
        public static void Change(Blog blog)
        {

            // The current user becomes the author of a new post, and its nickname goes into the
            // Modify stamp of an edited one.
            TelriNia.Core.Component.UserAccount user = UserAccountBiz.Current;

            #region Load Parameters (-)
            HttpParamHelper p = ServerContext.Current.Params;
            HttpParam<Int32> userId = p.Form["UserId"].ToId();
            HttpParam<Int32> categoryId = p.Form["CategoryId"].ToId();
            HttpParam<string> content = p.Form["Content"].ToString(string.Empty);
            HttpParam<BlogModeType> mode = p.Form["Mode"].ToEnum(default(BlogModeType));
            HttpParam<BlogFromType> from = p.Form["From"].ToEnum(default(BlogFromType));
            HttpParam<BlogTopType> topLevel = p.Form["TopLevel"].ToEnum(BlogTopType.Default);
            HttpParam<string> fromUrl = p.Form["FromUrl"].ToString(string.Empty);
            HttpParam<bool> isComment = p.Form["IsComment"].ToBool();
            HttpParam<DateTime> createDate = p.Form["CreateDate"].ToDateTime(DateTime.Now);
            HttpParam<DateTime> lastLook = p.Form["LastLook"].ToDateTime(DateTime.Now);
            HttpParam<string> modify = p.Form["Modify"].ToString(string.Empty);
            HttpParam<string> summary = p.Form["Summary"].ToString(string.Empty);
            // Title, Weather, Mood and Tags use the ranged ToString overload; a value that fails
            // its check gets a State other than OK, which is fatal for Title but turns the other
            // three into empty strings below.
            HttpParam<string> title = p.Form["Title"].ToString(1, 250);
            HttpParam<string> weather = p.Form["Weather"].ToString(1, 30);
            HttpParam<string> mood = p.Form["Mood"].ToString(1, 30);
            HttpParam<string> tags = p.Form["Tags"].ToString(1, 50);
            #endregion

            #region Validation (-)
            // Only category and title are required; both checks throw before any field of blog is
            // written, so a failed validation leaves the object unchanged.
            if (categoryId.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.CategoryIdRequest);
            }
            if (title.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.TitleRequest);
            }

            blog.Title = title.Value;
            blog.CategoryId = categoryId.Value;

            blog.Mood = mood.State == HttpParamStateType.OK ? mood.Value : string.Empty;
            blog.Weather = weather.State == HttpParamStateType.OK ? weather.Value : string.Empty;
            blog.Tags = tags.State == HttpParamStateType.OK ? tags.Value : string.Empty;
            blog.IsComment = isComment.State == HttpParamStateType.OK ? isComment.Value : false;

            // Id > 0 marks a stored post. The comparison reads the old Summary and Content, so it
            // must stay above the lines that overwrite them; editing only the title, for example,
            // leaves Modify as it was.
            if (blog.Id > 0)
            {
                if (!blog.Summary.Equals(summary.Value) || !blog.Content.Equals(content.Value))
                {
                    blog.Modify = string.Format("{0} 最后修改于 {1}", user.Nickname, DateTime.Now);
                }
            }
            else
            {
                // A new post takes its owner from the current user, not from the UserId form
                // field.
                blog.UserId = user.Id;
                blog.Nickname = user.Nickname;
                blog.Modify = string.Empty;
            }

            // The remaining fields are copied as parsed, using the fallbacks given above when a
            // field is absent: empty strings, the enum defaults, and the current time for
            // CreateDate and LastLook.
            blog.Summary = summary.Value;
            blog.Content = content.Value;
            blog.From = from.Value;
            blog.FromUrl = fromUrl.Value;
            blog.Mode = mode.Value;
            blog.TopLevel = topLevel.Value;
            blog.CreateDate = createDate.Value;
            blog.LastLook = lastLook.Value;
            #endregion
        }
        #endregion

        #region Save & Delete (-)
        public static void Save(Blog blog)
        {
            // Id 0 means the post is not yet stored. Tag counts are only added on insert; an
            // update that changes Tags does not adjust them.
            if (blog.Id == 0)
            {
                BlogDao.Insert(blog);
                TagBiz.AddTags(blog.Tags);
            }
            else
            {
                BlogDao.UpdateById(blog);
            }

            Update(blog);
        }

        public static void Delete(Blog blog)
        {
            // The post's comments are removed right after the post itself, keyed by the same id,
            // before the derived data is refreshed.
            BlogDao.DeleteById(blog.Id);
            CommentBiz.DeleteByBlogId(blog.Id);

            Update(blog);
        }

        /// <summary>
        /// Recomputes derived data after an insert, update or delete. The blog total is re-read
        /// through Count and saved into the statistics before StatisticBiz.Clear runs. Category
        /// counts are then refreshed and written to file, and finally the hot-rank XML is rebuilt.
        /// </summary>
        private static void Update(Blog blog)
        {
            StatisticBiz.Current.Blogs = Count;
            StatisticBiz.Save();
            StatisticBiz.Clear();

            CategoryBiz.UpdateBlogCategoryCount();
            CategoryBiz.SaveCacheToFile();

            SaveHotRankCache();
        }

        public static void UpdateComments(int id)
        {
            BlogDao.UpdateCommentsById(id);
        }
        #endregion

        #region Tag (-)
        public static List<string> LoadAllTags()
        {
            return BlogDao.SelectAllTags();
        }
        #endregion

        ///<summary>
        ///获取博客总数
        ///</summary>
        public static int Count
        {
            // Each read runs a query through BlogDao.Sum; nothing is cached here.
            get { return BlogDao.Sum(); }
        }

        public static ComponentCollection<Blog> LoadRelational(Blog blog)
        {
            // The number of related posts comes from the RelationalTopN setting.
            return BlogDao.RelationalSelect(blog, SettingBiz.Config.BlogConfig.RelationalTopN);
        }

        public static void SaveHotRankCache()
        {
            // The hot-rank list is rendered through BlogRank.xslt into BlogHotRank.xml. It is
            // rebuilt on every Save and Delete through Update.
            CacheContext context = new CacheContext();
            context.Components.Add(LoadHotRank());
            context.StyleSheet = "BlogRank.xslt";
            CacheBuilderProvider.Instance().TransformToXmlFile(context, "BlogHotRank.xml"); 
        }

        public static ComponentCollection<Blog> LoadHotRank()
        {
            // The list length comes from the CommonRank setting.
            return BlogDao.SelectHotRankByTopN(SettingBiz.Config.CommonRank);
        }

        /// <summary>
        /// 根据请求的URL自动创建查询参数
        /// </summary>
        public static ComponentCollection<Blog> MadePaging()
        {
            // A page size of 0 keeps the size already set on Pagings.Blog, since SelectPaging only
            // overrides it for positive values.
            return MadePaging(0);
        }
        public static ComponentCollection<Blog> MadePaging(int pageSize)
        {
            HttpParamHelper p = ServerContext.Current.Params;
            // Each query-string value is parsed with its own range check. Only values whose State
            // is OK become filters in SelectPaging.
            return SelectPaging(new BlogSearchParam()
            {
                Id = p.QueryString["Id"].ToId(),// 根据编号查询
                CategoryId = p.QueryString["CategoryId"].ToId().WithParam(), // 根据栏目编号查询
                Tag = p.QueryString["Tag"].ToString(1, 20).WithParam(), // 根据标签查询
                Title = p.QueryString["Title"].ToString(2, 50).WithParam(), // 根据标题模糊查询
                Mode = p.QueryString["Mode"].ToEnum<BlogModeType>(), // 根据文章查询模式查询
                UserId = p.QueryString["UserId"].ToId().WithParam(), // 根据用户编号查询
                Nickname = p.QueryString["Nickname"].ToString(1, 15).WithParam(), // 查询指定用户发出的文章
            }, pageSize);
        }

        private static ComponentCollection<Blog> SelectPaging(BlogSearchParam param, int pageSize)
        {

            PagingComponent paging = Pagings.Blog;
            if (pageSize > 0) paging.PageSize = pageSize;

            // Starting with " 1=1 " lets each filter below append " and ..." without checking
            // whether it is the first.
            StringBuilder condition = new StringBuilder(" 1=1 ");
            StringBuilder title = new StringBuilder();


            // Visitors with user id 0 see only Public and Member posts.
            if (ServerContext.Current.User.Id == 0)
            {
                // OleDb binds parameters by position, not by name, so OleParams must be added in
                // the same order as their placeholders appear in condition. Each block appends its
                // clause and its parameter together to keep that order.
                condition.Append(" and ([Mode] = @Mode1 or [Mode] = @Mode2) ");
                paging.OleParams.Add("@Mode1", OleDbType.Integer).Value = BlogModeType.Public;
                paging.OleParams.Add("@Mode2", OleDbType.Integer).Value = BlogModeType.Member;
            }

            // 根据栏目查询
            if (param.CategoryId != null && param.CategoryId.State == HttpParamStateType.OK)
            {
                condition.Append(" and CategoryId = @CategoryId ");
                paging.OleParams.Add("@CategoryId", OleDbType.Integer).Value = param.CategoryId.Value;
                paging.UrlParams.Add(param.CategoryId);
            }

            // 获得指定用户发表文章
            if (param.Nickname != null && param.Nickname.State == HttpParamStateType.OK)
            {
                // Nickname, tag and title values are joined in this order with no separator into
                // QTitle; for example, tag "net" with title "mvc" gives "netmvc".
                title.Append(param.Nickname.Value);
                TelriNia.Core.Component.UserAccount user = UserAccountBiz.LoadByNickname(param.Nickname.Value);
                condition.Append("  and UserId = @UserId ");
                int paramId = 0;
                // An unknown nickname still adds the filter, with UserId 0.
                if (user != null) paramId = user.Id;
                paging.OleParams.Add("@UserId", OleDbType.Integer).Value = paramId;
                paging.UrlParams.Add(param.Nickname);
            }

            // 查询标签
            if (param.Tag != null && param.Tag.State == HttpParamStateType.OK)
            {
                title.Append(param.Tag.Value);
                // This is a substring match on the comma-joined Tags column, so tag "net" also
                // matches a post tagged "dotnet".
                condition.Append(" and Tags like '%' + @Tag + '%' ");
                paging.OleParams.Add("@Tag", OleDbType.VarChar).Value = param.Tag.Value;
                paging.UrlParams.Add(param.Tag);
            }

            // 查询标题
            if (param.Title != null && param.Title.State == HttpParamStateType.OK)
            {
                title.Append(param.Title.Value);
                condition.Append(" and Title like  '%' + @Title +  '%' ");
                paging.OleParams.Add("@Title", OleDbType.VarChar).Value = param.Title.Value;
                paging.UrlParams.Add(param.Title);
            }

            paging.Condition = condition.ToString();

            ComponentCollection<Blog> result = BlogDao.PagingWithCompact(paging);
            // QTitle is set only when a nickname, tag or title filter took part in the query.
            if (title.Length > 0)
                ServerContext.Current.Variables.Add("QTitle", title.ToString());

            // An empty result throws ContentNotFound with redirect, after QTitle has already been
            // stored.
            if (paging.PageComponent.Records == 0)
                EXM.Throw(ErrorType.ContentNotFound, true);

            return result;
        }
    }
}
