/*
 * Keeps the per-tag post counts in the Tag table. Counts are raised one at a time as new posts are
 * inserted (AddTags, called from BlogBiz.Save), or rebuilt from every post's Tags string
 * (AutoCorrect). Tags are matched by exact name and stored through TagDao, and Save chooses insert
 * or update by whether Id is 0.
 */
using System;
using System.Text;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Business
{
    public static class TagBiz
    {

        #region Load (-)
        /// <summary>
        /// 根据编号获得数据帮助类
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        public static Tag Load(int id)
        {
            Tag tag = Loadunsafe(id);
            // A missing tag raises ParameterNotSpecified with redirect.
            if (tag == null)
                EXM.Throw(ErrorType.ParameterNotSpecified, true);
            return tag;
        }
        public static Tag Loadunsafe(int id)
        {
            if (id < 1)
                return null;
            return TagDao.SelectById(id);
        }
        /// <summary>
        /// 根据标题获得数据帮助类
        /// </summary>
        /// <param name="name">标题</param>
        /// <returns></returns>
        public static Tag LoadByName(string name)
        {
            // A null or empty name returns null without a query.
            if (string.IsNullOrEmpty(name))
                return null;
            return TagDao.SelectByName(name);
        }
        #endregion

        #region Select (-)
        /// <summary>
        /// 获得所有标签
        /// </summary>
        /// <returns></returns>
        public static ComponentCollection<Tag> LoadAll()
        {
            return TagDao.SelectAll();
        }
        #endregion

        #region Delete (-)
        /// <summary>
        /// 删除文章标签
        /// </summary>
        /// <param name="tag">标签</param>
        public static void Delete(Tag tag)
        {
            TagDao.DeleteById(tag.Id);
        }

        private static void Delete(int id)
        {
            TagDao.DeleteById(id);
        }
        #endregion

        public static void Change(Tag tag)
        {
            HttpParamHelper p = ServerContext.Current.Params;

            #region Load Parameters (-)
            HttpParam<Int32> Id = p.Form["Id"].ToInt32();
            HttpParam<string> Name = p.Form["Name"].ToString();
            #endregion
        }

        /// <summary>
        /// 保存文章标签更新
        /// </summary>
        /// <param name="tag">标签</param>
        public static void Save(Tag tag)
        {
            if (tag.Id == 0) TagDao.Insert(tag);
            else TagDao.UpdateById(tag);
        }

        /// <summary>
        /// 添加新文章标签
        /// </summary>
        /// <param name="tags"></param>
        public static void AddTags(string tags)
        {
            // Strings shorter than 2 characters are skipped whole, so a lone one-letter tag such
            // as "a" is never counted.
            if (tags.Length < 2)
                return;

            string[] newTags = tags.Split(',');
            Tag currentTag;

            foreach (string tag in newTags)
            {
                // Empty pieces from ",," or a trailing comma are skipped. Names are not trimmed,
                // so "a, b" counts " b" with its leading space.
                if (tag.Length > 0)
                {
                    currentTag = TagDao.SelectByName(tag);

                    if (currentTag == null)
                    {
                        currentTag = new Tag();
                        currentTag.Name = tag;
                        currentTag.Blogs = 1;
                        currentTag.CreateDate = System.DateTime.Now;
                        TagDao.Insert(currentTag);
                    }
                    else
                    {
                        currentTag.Blogs += 1;
                        TagDao.UpdateById(currentTag);
                    }
                }
            }
        }

        /// <summary>
        /// Recount example: posts tagged "a,b" and "b" join into "a,b,b,", which splits into a, b,
        /// b and an empty piece. The empty piece is skipped, giving a=1 and b=2. Tags that no post
        /// uses never enter newTags and are not saved.
        /// </summary>
        public static void AutoCorrect()
        {
            var allTags = BlogBiz.LoadAllTags();

            StringBuilder tags = new StringBuilder();
            foreach (string s in allTags)
                tags.Append(s).Append(',');

            string[] arrTags = tags.ToString().Split(',');

            ComponentCollection<Tag> newTags = new ComponentCollection<Tag>();

            Tag tagx;
            foreach (string tag in arrTags)
            {
                if (tag == string.Empty) continue;

                tagx = newTags.Find(item => tag == item.Name);
                if (tagx == null)
                {

                    // A row found by name keeps its Id, so Save updates it; otherwise a new Tag
                    // with Id 0 is inserted. The count restarts at 1 whatever was stored.
                    tagx = LoadByName(tag);
                    if (tagx == null)
                        tagx = new Tag();

                    tagx.Blogs = 1;
                    tagx.Name = tag;
                    tagx.CreateDate = System.DateTime.Now;
                    newTags.Add(tagx);
                }
                else
                    tagx.Blogs++;
            }

            foreach (Tag item in newTags)
                Save(item);
        }
    }
}
