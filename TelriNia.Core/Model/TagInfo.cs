using System;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    /// <summary>
    /// Field values for a tag row. Id 0 marks a tag that is not yet stored, which TagBiz.Save
    /// inserts. Blogs counts the posts naming the tag and is maintained by TagBiz.
    /// </summary>
    public abstract class TagInfo : DataComponentBase
    {
        #region Private Members (-)
        protected int blogs=0;
        protected DateTime createDate;
        protected int id=0;
        protected string name=null;
        #endregion

        #region Public Properties (-)
		/// <summary>
		/// Gets and sets the Blogs
		/// <para>描述：文章数量</para>
		/// </summary>
        public int Blogs
        {
            get { return blogs; }
            set{ blogs = value; }
        }

		/// <summary>
		/// Gets and sets the CreateDate
		/// <para>描述：记录创建时间</para>
		/// </summary>
        public DateTime CreateDate
        {
            get { return createDate; }
            set{ createDate = value; }
        }

		/// <summary>
		/// Gets and sets the Id
		/// <para>描述：标签编号</para>
		/// </summary>
        public int Id
        {
            get { return id; }
            set{ id = value; }
        }

		/// <summary>
		/// Gets and sets the Name
		/// <para>描述：标签名称</para>
		/// </summary>
        public string Name
        {
            get { return name; }
            set{ name = value; }
        }
        #endregion
    }
}
