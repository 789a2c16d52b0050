/*
 * Handles categories: Change copies and checks form values onto a category before the caller saves
 * it, ChangeParent moves a category and rewrites its subtree, UpdateTree recomputes the stored
 * parent and child id lists, and MadePaging turns query-string filters into a paged query. Reads
 * go to CategoryDao; LoadUnsafe turns ids below 1 into null, and Load reports ContentNotFound when
 * nothing is found. The lazily filled Current list is static state shared by all callers and lasts
 * until Clear is called. Save and Delete here do not reset it, and LoadByChannelId and LoadByModel
 * call LoadAll afresh instead of using it.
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
    public static class CategoryBiz
    {
        #region void Change(Category) 根据HTTP请求更改生成类别

        /// <summary>
        /// 根据HTTP请求更改生成类别
        /// </summary>
        /// <param name="category">要更改的类别</param>
        public static void Change(Category category)
        {
            HttpParamHelper param = ServerContext.Current.Params;

            // Name is read with the bounds 1 and 50 and is the only field whose State is checked.
            // The other fields are used through Value, which holds the fallback given here when
            // the posted value is missing or does not convert.
            HttpParam<int> channelId = param.Form["ChannelId"].ToInt32(0);
            HttpParam<int> parentId = param.Form["ParentId"].ToInt32(0);
            HttpParam<string> name = param.Form["Name"].ToString(1, 50);
            HttpParam<string> title = param.Form["Title"].ToString(string.Empty);
            HttpParam<CategoryStateType> state = param.Form["State"].ToEnum(CategoryStateType.Normal);
            HttpParam<int> orders = param.Form["Orders"].ToInt32(0);

            if (name.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.ParameterNotSpecified, "分类必须要有一个1~30字的名字", true);
            }

            // The state check runs only when the requested state is not Normal and differs from
            // the current one, so keeping a state or returning to Normal is never refused here.
            if (state.Value != CategoryStateType.Normal)
            {
                if (category.State != state.Value)
                {
                    // A category that still holds items (Total above 0) cannot be switched to
                    // Close.
                    if (state.Value == CategoryStateType.Close)
                    {
                        if (category.Total > 0)
                        {
                            EXM.Throw(ErrorType.CategoryHasItem);
                        }
                    }
                }
            }
            
            // 所属的频道
            Channel channel = ChannelBiz.LoadUnsafe(channelId.Value);
            // The channel decides ownership and the nesting limit. A missing channel, or one whose
            // Style is None, is refused; otherwise the category takes its ChannelId and Model from
            // it.
            if (channel == null)
            {
                EXM.Throw(ErrorType.OperateDenied, "分类必须要属于一个频道. ", false);
            }
            if (channel.Style == ChannelStyleType.None)
            {
                EXM.Throw(ErrorType.OperateDenied, "所属频道不能有分级", false);
            }

            category.ChannelId = channel.Id;
            category.Model = channel.Model;

            // 父分类
            Category parent = LoadUnsafe(parentId.Value);
            // A ParentId below 1, or one with no row, gives a null parent, and the category
            // becomes top-level with ParentId 0.
            if (parent == null)
            {
                category.ParentId = 0;
            }

            if (parent != null)
            {
                // A parent whose Depth is at or above the byte value of the channel Style is
                // refused. For example, if Style converts to 2, a parent of Depth 1 passes and a
                // parent of Depth 2 is refused.
                if (parent.Depth >= (byte) channel.Style)
                {
                        EXM.Throw(ErrorType.OperateDenied, "当前分类层级太深,请返回修改.或是更改原频道层级限制", false);
                }
            }

            if (parent != null)
            {
                // RootId is copied from the parent; with no parent, RootId keeps its current
                // value.
                category.RootId = parent.RootId;
            }
            category.Name = name.Value;
            category.Title = title.Value;
            category.State = state.Value;
            category.Orders = orders.Value;
            // CreateDate is set only for a new category (Id 0). Id 0 is also the value that makes
            // Save insert rather than update.
            if (category.Id == 0)
            {
                category.CreateDate = DateTime.Now;
            }
        }

        #endregion
        #region 属性 成员 Current 缓存中分类集合

        /// <summary>
        /// 缓存中的分类集合
        /// </summary>
        public static ComponentCollection<Category> Current
        {
            // Loaded on first read and kept in a static field until Clear sets it back to null.
            get
            {
                if (categorys == null)
                {
                    categorys = LoadAll();
                }
                return categorys;
            }
        }

        // 缓存中分类集合
        private static ComponentCollection<Category> categorys;

        #endregion

        #region void Clear() 清理缓存

        /// <summary>
        /// 清理缓存
        /// </summary>
        public static void Clear()
        {
            categorys = null;
        }

        #endregion
        #region ComponentCollection LoadChannelCategory(int channelId)

        public static ComponentCollection<Category> LoadChannelCategory(int channelId)
        {
            return null;
        }

        #endregion

        #region void UpdateTree()

        /// <summary>
        /// Rebuilds ParentTree and ChildTree for every category and saves each one. The cache is
        /// cleared and a fresh list is read, but the fresh list is not stored in Current.
        /// </summary>
        public static void UpdateTree()
        {
            List<int> ids = new List<int>();
            Clear();
            ComponentCollection<Category> categorys = LoadAll();

            foreach (Category category in categorys)
            {
                // One list is reused for both trees, so it must be emptied after each Join;
                // otherwise the child list would begin with the parent ids. For example, parent
                // ids 1 and 4 are joined with the "," separator into ParentTree.
                category.BuilderParentTree(ids);
                category.ParentTree = TypeHelper.Join(",", ids);
                ids.Clear();

                category.BuilderChildTree(ids);
                category.ChildTree = TypeHelper.Join(",", ids);
                ids.Clear();

                Save(category);
            }
        }

        #endregion
        #region void ChangeParent(Category category)

        public static void ChangeParent(Category category)
        {
            HttpParamHelper param = ServerContext.Current.Params;
            HttpParam<int> id = param.Form["ParentId"].ToId();

            // Nothing changes when ParentId is missing or invalid, when it names the category
            // itself or one of its descendants, or when it is 0 or the current parent.
            if (id.State != HttpParamStateType.OK)
            {
                return;
            }

            if (id.Value == category.Id)
            {
                return;
            }

            if (id.Value == 0 || (category.ParentId == id.Value))
            {
                return;
            }

            // Walks up from the new parent through ParentId until LoadUnsafe returns null at an id
            // below 1. Meeting the moved category on the way means the new parent lies in its own
            // subtree, so the move is dropped. Example: moving 5 under 9, whose parent is 5,
            // visits 9, then 5, and returns.
            Category newparent = Load(id.Value);
            for (Category item = newparent; item != null; item = LoadUnsafe(item.ParentId))
            {
                if (item.Id == category.Id)
                {
                    return;
                }
            }

            ChangeParent(newparent, category);
        }

        /// <summary>
        /// Places category directly under parent, saves it, then recurses into its children with
        /// the category as their parent, so RootId and Depth are rewritten through the whole
        /// subtree. Under a parent of Depth 1, the category gets Depth 2 and its children get Depth
        /// 3.
        /// </summary>
        public static void ChangeParent(Category parent, Category category)
        {
            if (parent.Id == category.Id)
            {
                return;
            }

            category.RootId = parent.RootId;
            category.ParentId = parent.Id;
            category.Depth = parent.Depth + 1;
            Save(category);

            foreach (Category item in category.ChildCollection)
            {
                ChangeParent(category, item);
            }
        }

        #endregion
        #region void ChangeCount(...) 更改分类的数量

        /// <summary>
        /// 替代的更改分类的数量
        /// </summary>
        public static void ChangeCount(int categoryId, int seed)
        {
            // Load reports ContentNotFound for an unknown id before any count update is made.
            ChangeCount(Load(categoryId), seed);
        }

        /// <summary>
        /// 更改分类的信息
        /// </summary>
        public static void ChangeCount(Category category, int seed)
        {
            // The id, the signed seed and the category's RootId and Depth all go to CategoryDao in
            // one call.
            CategoryDao.UpdateCountById(category.Id, seed, category.RootId, category.Depth);
        }

        #endregion

        #region 方法 LoadAll() 加载全部分类集合

        /// <summary>
        /// 加载全部分类集合
        /// </summary>
        public static ComponentCollection<Category> LoadAll()
        {
            return CategoryDao.SelectAll();
        }

        #endregion
        #region 方法 LoadByChannelId(...) 根据所在的频道加载分类集合

        /// <summary>
        /// 根据所在的频道加载分类集合
        /// </summary>
        /// <param name="channelId">分类的频道编号</param>
        public static ComponentCollection<Category> LoadByChannelId(int channelId)
        {
            // Reads every category from the database on each call and copies the ones in the
            // channel into a new collection.
            ComponentCollection<Category> all = LoadAll();

            ComponentCollection<Category> result = new ComponentCollection<Category>();
            result.AddRange(all.FindAll(
                delegate (Category item)
                {
                    return item.ChannelId == channelId;
                }
                ));
            return result;
        }

        #endregion
        #region 方法 LoadByModel 根据分类模式加载分类结果集

        /// <summary>
        /// 根据分类模式加载分类结果集
        /// </summary>
        /// <param name="mode">分类模式</param>
        public static ComponentCollection<Category> LoadByModel(ChannelModelType mode)
        {
            // Same filtering as LoadByChannelId, but keyed on the category Model.
            ComponentCollection<Category> all = LoadAll();
            ComponentCollection<Category> result = new ComponentCollection<Category>();

            result.AddRange(all.FindAll(
                delegate (Category item)
                {
                    return item.Model == mode;
                }
                ));

            return result;
        }

        #endregion

       #region 方法 Load(int id) 返回指定 ID 的分类

        /// <summary>
        /// 返回指定 ID 的分类
        /// </summary>
        /// <returns>返回指定 ID 的分类的实例</returns>
        public static Category Load(int id)
        {
            // Unlike LoadUnsafe, a missing category is reported through EXM.Throw with
            // ContentNotFound.
            Category result = LoadUnsafe(id);

            if (result == null)
            {
                EXM.Throw(ErrorType.ContentNotFound, true);
            }

            return result;
        }

        #endregion

        #region 方法 LoadUnsafe(.. ) 返回指定ID的分类,如果不存在则返回null

        /// <summary>
        /// 返回指定 ID 的分类
        /// </summary>
        /// <returns>返回指定 ID 的分类的实例</returns>
        public static Category LoadUnsafe(int id)
        {
            // Ids below 1, such as the ParentId 0 of a top-level category, return null without a
            // database call. The parent walk in ChangeParent relies on this to stop.
            if (id < 1)
            {
                return null;
            }

            return CategoryDao.SelectById(id);
        }

        #endregion

        #region 方法 Save(...) 保存指定的分类到数据库

        /// <summary>
        /// 将指定的分类数据保存到数据库中
        /// </summary>
        public static void Save(Category category)
        {
            // A null category is ignored. Id 0 means not yet stored and is inserted; any other id
            // is updated.
            if (category == null)
            {
                return;
            }

            if (category.Id == 0)
            {
                CategoryDao.Insert(category);
                return;
            }

            CategoryDao.UpdateById(category);
        }

        #endregion
        #region 方法 Delete(Category category) 删除指定的分类

        /// <summary>
        /// 删除指定的分类
        /// </summary>
        public static void Delete(Category category)
        {
            // A null category is ignored, and a category whose ChildCount is above 0 is refused,
            // so a subtree must be deleted from the leaves up.
            if (category == null) { return ; }

            if (category.ChildCount > 0)
            {
                EXM.Throw(ErrorType.OperateDenied, "该分类下还有子类,不能删除.请返回先删除其子类", true);
            }

            CategoryDao.DeleteById(category.Id);
        }

        #endregion

        #region ComponentCollection MadePaging()

        /// <summary>
        /// Builds the search from the query string. Any filter may come back null or in a non-OK
        /// state, and SelectPaging skips such filters.
        /// </summary>
        public static ComponentCollection<Category> MadePaging()
        {
            HttpParamHelper param = ServerContext.Current.Params;

            CategorySearchParam searchParam = new CategorySearchParam
            {
                ChannelId = param.QueryString["ChannelId"].ToId().WithParam(),
                Id = param.QueryString["Id"].ToId().WithParam(),
                Name = param.QueryString["Name"].ToString().WithParam(),
                Title = param.QueryString["Title"].ToString().WithParam(),
                State = param.QueryString["State"].ToEnum<CategoryStateType>().WithParam()
            };

            return SelectPaging(searchParam);
        }

        private static ComponentCollection<Category> SelectPaging(CategorySearchParam param)
        {
            PagingComponent page = Pagings.Category;
            // The condition starts with " 1=1 " so each filter can be appended with "and" without
            // checking whether it is the first. With ChannelId 3 and a Title given, it reads 1=1
            // and ChannelId = @ChannelId and Title like '%' + @Title + '%'.
            StringBuilder sb = new StringBuilder(" 1=1 ");

            if (param.ChannelId != null && param.ChannelId.State == HttpParamStateType.OK)
            {
                sb.Append(" and ChannelId = @ChannelId ");
                // Parameters are added in the same order as their placeholders appear in the
                // condition. OleDb binds parameters by position, so the two must stay in step when
                // filters are added or reordered.
                page.OleParams.Add("@ChannelId", OleDbType.Integer).Value = param.ChannelId.Value;
                page.UrlParams.Add(param.ChannelId);
            }

            if (param.Id != null && param.Id.State == HttpParamStateType.OK)
            {
                sb.Append(" and Id = @Id ");
                page.OleParams.Add("@Id", OleDbType.Integer).Value = param.Id.Value;
                page.UrlParams.Add(param.Id);
            }

            if (param.Name != null && param.Name.State == HttpParamStateType.OK)
            {
                sb.Append(" and Name = @Name ");
                page.OleParams.Add("@Name", OleDbType.VarWChar).Value = param.Name.Value;
                page.UrlParams.Add(param.Name);
            }

            if (param.Title != null && param.Title.State == HttpParamStateType.OK)
            {
                // Title is a contains match: the % wildcards are joined to the value inside the
                // SQL, not stored in the parameter value.
                sb.Append("and Title like  '%' + @Title +  '%' ");
                page.OleParams.Add("@Title", OleDbType.VarWChar).Value = param.Title.Value;
                page.UrlParams.Add(param.Title);
            }

            if (param.State != null && param.State.State == HttpParamStateType.OK)
            {
                sb.Append(" and State = @State ");
                page.OleParams.Add("@State", OleDbType.TinyInt).Value = param.State.Value;
                page.UrlParams.Add(param.State);
            }

            page.Condition = sb.ToString();

            return CategoryDao.PagingWithCompact(page);
        }

        #endregion
        #region void SaveCacheToFile()

        public static void SaveCacheToFile()
        {
            // One CacheContext is reused for every channel. Each channel's categories are added,
            // written to that channel's file, then removed, so the next file holds only the next
            // channel's categories.
            CacheContext context = new CacheContext();
            context.StyleSheet = "Category.xslt";

            ComponentCollection<Channel> channels = ChannelBiz.LoadAll();
            foreach (Channel channel in channels)
            {
                if (channel.Style != ChannelStyleType.None)
                {
                    ComponentCollection<Category> categorys = LoadByChannelId(channel.Id);
                    context.Components.Add(categorys);
                    // The file name is the channel Path with "/" and "\" removed, followed by
                    // "Categorys.xml"; for example, a Path of /news/ gives newsCategorys.xml.
                    CacheBuilderProvider.Instance().TransformToXmlFile(context, channel.Path.Replace("/", "").Replace("\\", "") + "Categorys.xml");
                    context.Components.Remove(categorys);
                }
            }
        }

        #endregion
        public static void UpdateBlogCategoryCount()
        {
            // For each category of a Blog-model channel, Count and Total are both set to the
            // number BlogBiz reports for that category, and the category is saved.
            ComponentCollection<Category> categorys = LoadByModel(ChannelModelType.Blog);
            int count;
            foreach (Category category in categorys)
            {
                count = BlogBiz.CountByCategoryId(category.Id);
                category.Count = count;
                category.Total = count;

                Save(category);
            }
        }

    }
}
