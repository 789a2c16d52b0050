using System;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    /// <summary>
    /// Field values for a site page, filled by a subclass. Until they are set, Id is 0, the strings
    /// are null and both dates are DateTime.MinValue, so callers must handle empty values.
    /// </summary>
    public abstract class SitePageInfo : DataComponentBase
    {
        #region Private Members (-)
        protected DateTime createDate;
        protected string html=null;
        protected int id=0;
        protected int orders=0;
        protected byte mode=0;
        protected string name=null;
        protected string title=null;
        protected DateTime updateDate;
        protected string url=null;
        #endregion

        #region Public Properties (-)
		/// <summary>
		/// Gets and sets the Orders
		/// <para>描述：页面显示顺序</para>
		/// </summary>
        public int Orders
        {
            // There is no range check here, so equal and negative display orders are kept as
            // given.
            get { return orders; }
            set{ orders = value; }
        }

		/// <summary>
		/// Gets and sets the CreateDate
		/// <para>描述：页面创建日期</para>
		/// </summary>
        public DateTime CreateDate
        {
            get { return createDate; }
            set{ createDate = value; }
        }

		/// <summary>
		/// Gets and sets the Html
		/// <para>描述：页面内容</para>
		/// </summary>
        public string Html
        {
            get { return html; }
            set{ html = value; }
        }

		/// <summary>
		/// Gets and sets the Id
		/// <para>描述：页面编号</para>
		/// </summary>
        public int Id
        {
            get { return id; }
            set{ id = value; }
        }

		/// <summary>
		/// Gets and sets the Mode
		/// <para>描述：页面查询模式</para>
		/// </summary>
        public byte Mode
        {
            // Mode is kept as a raw byte in mode, and nothing here limits it to defined query modes.
            get { return mode; }
            set{ mode = value; }
        }

		/// <summary>
		/// Gets and sets the Name
		/// <para>描述：页面名称</para>
		/// </summary>
        public string Name
        {
            get { return name; }
            set{ name = value; }
        }

		/// <summary>
		/// Gets and sets the Title
		/// <para>描述：页面标题</para>
		/// </summary>
        public string Title
        {
            get { return title; }
            set{ title = value; }
        }

		/// <summary>
		/// Gets and sets the UpdateDate
		/// <para>描述：页面更新日期</para>
		/// </summary>
        public DateTime UpdateDate
        {
            get { return updateDate; }
            set{ updateDate = value; }
        }

		/// <summary>
		/// Gets and sets the Url
		/// <para>描述：页面Url</para>
		/// </summary>
        public string Url
        {
            get { return url; }
            set{ url = value; }
        }
        #endregion
    }
}
