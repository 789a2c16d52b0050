/*
 * Static business layer for blog comments that sits between page code and CommentDao, with no
 * fields of its own. Change copies the posted form into a Comment, and Save or Delete then write
 * it through CommentDao. After either write, Update refreshes the blog's comment count, resets
 * StatisticBiz.Current.Comments from Count, saves the statistic and rebuilds the cached comment
 * ranking file. MadePaging reads query-string filters into a CommentSearchParam, and SelectPaging
 * turns them into a parameterised SQL condition for a paged read.
 */
using System;
using System.Data.OleDb;
using System.Text;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Utility;

using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;

namespace TelriNia.Core.Business
{
    public static class CommentBiz
    {
        #region Public Method

        /// <summary>
        /// Not cached: each read runs CommentDao.Sum again, so every statistic refresh below
        /// queries the store.
        /// </summary>
        public static int Count
        {
            get { return CommentDao.Sum(); }
        }

        /// <summary>
        /// 加载对象
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns>对象</returns>
        public static Comment Load(int id)
        {
            Comment comment = Loadunsafe(id);
            // Loadunsafe gives null for ids below 1 or when nothing is found, and Load then passes
            // ErrorType.ParameterNotSpecified to EXM.Throw; for example, Load(0) never reaches the
            // database.
            if (comment == null) EXM.Throw(ErrorType.ParameterNotSpecified, true);
            return comment;
        }

        public static Comment Loadunsafe(int id)
        {
            // Ids below 1 are rejected before any query, so 0 (an unsaved comment) and negative
            // ids yield null.
            if (id < 1) return null;
            return CommentDao.SelectById(id);
        }

        /// <summary>
        /// 保存对象
        /// </summary>
        /// <param name="comment">对象</param>
        public static void Save(Comment comment)
        {
            // An Id of 0 marks a comment not yet stored. Change leaves Id untouched unless the
            // form carries a valid one, so a fresh Comment is inserted and an edited one is
            // updated.
            if (comment.Id == 0)
                CommentDao.Insert(comment);
            else
                CommentDao.UpdateById(comment);
            // Runs after the write so that the counts and the ranking reflect the new row.
            Update(comment);
        }

        /// <summary>
        /// 删除对象
        /// </summary>
        /// <param name="comment">对象</param>
        public static void Delete(Comment comment)
        {
            CommentDao.DeleteById(comment.Id);
            // Update reads comment.BlogId, so the passed object must still carry its blog id after
            // the row is deleted.
            Update(comment);
        }

        public static void DeleteByBlogId(int blogId)
        {
            // Unlike Update, this path skips BlogBiz.UpdateComments and only refreshes the
            // site-wide statistic and the ranking cache.
            CommentDao.DeleteByBlogId(blogId);
            StatisticBiz.Current.Comments = Count;
            StatisticBiz.Save();
            SaveLastRankCache();
            SaveLastRankCache();
        }

        private static void Update(Comment comment)
        {
            // The order is: the blog's own count first, then the global statistic recomputed from
            // Count and saved, then the ranking rebuilt from current data.
            BlogBiz.UpdateComments(comment.BlogId);
            StatisticBiz.Current.Comments = Count;
            StatisticBiz.Save();
            SaveLastRankCache();
            SaveLastRankCache();
        }

        public static void Change(Comment comment)
        {
            UserAccount current = UserAccountBiz.Current;
            // The current account's RefreshTime changes on every call, but this method does not
            // save the account.
            current.RefreshTime = DateTime.Now;

            HttpParamHelper paramProvider = ServerContext.Current.Params;
            HttpParam<int> Id = paramProvider.Form["Id"].ToId();
            HttpParam<int> BlogId = paramProvider.Form["BlogId"].ToId();
            HttpParam<string> Content = paramProvider.Form["Content"].ToString(1, 8000);
            // DateTime.Now and CommentModeType.Default are passed as fallbacks, so these two
            // fields never block the post.
            HttpParam<DateTime> CreateDate = paramProvider.Form["CreateDate"].ToDateTime(DateTime.Now);
            HttpParam<CommentModeType> Mode = paramProvider.Form["Mode"].ToEnum<CommentModeType>(CommentModeType.Default);
            HttpParam<string> NickName = paramProvider.Form["Nickname"].ToString(1, 20);
            HttpParam<bool> saveable = paramProvider.Form["Saveable"].ToBool();

            // Only BlogId and Content are mandatory; the other fields fall back below instead of
            // failing.
            if (BlogId.State != HttpParamStateType.OK)
                EXM.Throw(ErrorType.CommentNoTopic);
            if (Content.State != HttpParamStateType.OK)
                EXM.Throw(ErrorType.CommentNoContent);

            // Length is measured after Html.FilterToCommentRank, the same filter the ranking cache
            // uses. Text that filters down to 4 characters is refused, and 5 characters pass.
            int rankLength = Html.FilterToCommentRank(Content.Value).Length;
            if (rankLength < 5)
            {
                EXM.Throw(ErrorType.CommentNoContent, "请输入您的评论，光引用别人的也不行呀！", false);
            } 
            // An absent or unreadable Saveable flag counts as false, so no cookie is written.
            if (saveable.State != HttpParamStateType.OK) saveable.Value = false;
            if (saveable.Value == true && NickName.State == HttpParamStateType.OK)
            {
                HttpUtility.SetCookie("Nickname", NickName.Value, DateTime.Now.AddYears(1));//保留昵称1年
            }
            // Without a valid form Id the object keeps the Id it came with, which lets Save choose
            // Insert when that Id is 0.
            if (Id.State == HttpParamStateType.OK) comment.Id = Id.Value;
            comment.BlogId = BlogId.Value;
            comment.Content = Content.Value;
            comment.UserId = current.Id;
            // Falls back to the account's own nickname when the form gives none or an invalid one.
            comment.NickName = NickName.State == HttpParamStateType.OK ? NickName.Value : current.Nickname;
            comment.Mode = Mode.Value;
            comment.CreateDate = CreateDate.Value;
            comment.IP = ServerContext.Current.IPAddress;
        }

        public static ComponentCollection<Comment> MadePaging()
        {
            HttpParamHelper paramProvider = ServerContext.Current.Params;
            CommentSearchParam param = new CommentSearchParam();
            // The key mapping is easy to miss: query key CommentId filters the comment Id, while
            // key Id filters BlogId.
            param.Id = paramProvider.QueryString["CommentId"].ToId().WithParam();
            param.BlogId = paramProvider.QueryString["Id"].ToId().WithParam();
            param.UserId = paramProvider.QueryString["UserId"].ToId().WithParam();
            param.NickName = paramProvider.QueryString["NickName"].ToXmlSafeString(2, 20).WithParam();
            // Mode is read without a default and without WithParam, unlike the filters above.
            param.Mode = paramProvider.QueryString["Mode"].ToEnum<CommentModeType>();

            return SelectPaging(param);
        }

        #endregion

        #region Data Access

        private static ComponentCollection<Comment> SelectPaging(CommentSearchParam param)
        {
            //生成SQL语句
            PagingComponent paging = Pagings.Comment;
            // Starting with 1=1 lets each active filter be appended as " and ..." in any
            // combination; with no filters the condition matches every row.
            StringBuilder condition = new StringBuilder(" 1=1 ");

            // A filter applies only when its HttpParam is set and its state is OK. OleDb binds
            // parameters by position, so each Append stays next to its OleParams.Add to keep
            // placeholders and values in the same order.
            if (param.Id != null && param.Id.State == HttpParamStateType.OK)
            {
                condition.Append(" and Id = @Id ");
                paging.OleParams.Add("@Id", OleDbType.Integer).Value = param.Id.Value;
                paging.UrlParams.Add(param.Id);
            }
            // For ?Id=7 alone, the condition becomes " 1=1  and BlogId = @BlogId " with one
            // Integer parameter holding 7.
            if (param.BlogId != null && param.BlogId.State == HttpParamStateType.OK)
            {
                condition.Append(" and BlogId = @BlogId ");
                paging.OleParams.Add("@BlogId", OleDbType.Integer).Value = param.BlogId.Value;
                paging.UrlParams.Add(param.BlogId);
            }
            if (param.Mode != null && param.Mode.State == HttpParamStateType.OK)
            {
                condition.Append(" and Mode = @Mode ");
                // CommentModeType is byte-based, so the cast fits the TinyInt parameter.
                paging.OleParams.Add("@Mode", OleDbType.TinyInt).Value = (byte)param.Mode.Value;
                paging.UrlParams.Add(param.Mode);
            }
            if (param.UserId != null && param.UserId.State == HttpParamStateType.OK)
            {
                condition.Append(" and UserId = @UserId ");
                paging.OleParams.Add("@UserId", OleDbType.Integer).Value = param.UserId.Value;
                paging.UrlParams.Add(param.UserId);
            }
            if (param.NickName != null && param.NickName.State == HttpParamStateType.OK)
            {
                // The nickname is bound exactly as received; no wildcard characters are added
                // here.
                condition.Append(" and NickName like @NickName ");
                paging.OleParams.Add("@NickName", OleDbType.VarChar).Value = param.NickName.Value;
                paging.UrlParams.Add(param.NickName);
            }

            paging.Condition = condition.ToString();
            return CommentDao.PagingWithCompact(paging);
        }

        //缓存历史留言排行缓存
        public static void SaveLastRankCache()
        {
            CacheContext context = new CacheContext();
            ComponentCollection<Comment> ranks = LoadLastRank();

            for (int i = 0; i < ranks.Count; i++)
            {
                Comment comment = ranks[i];
                // The loaded objects get their filtered Content in place, and nothing here saves
                // them back.
                comment.Content = Html.FilterToCommentRank(comment.Content);
            }

            context.Components.Add(ranks);
            context.StyleSheet = "CommentRank.xslt";
            // Each call rebuilds BlogCommentLastRank.xml from current data, with CommentRank.xslt
            // set as the context's stylesheet.
            CacheBuilderProvider.Instance().TransformToXmlFile(context, "BlogCommentLastRank.xml");
        }

        //加载历史留言排行榜
        public static ComponentCollection<Comment> LoadLastRank()
        {
            // The list size comes from SettingBiz.Config.CommonRank.
            return CommentDao.SelectLastRankTopN(SettingBiz.Config.CommonRank);
        }

        #endregion
    }
}
