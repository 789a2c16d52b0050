using System;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    /// <summary>
    /// Field values for a channel, filled by the Channel subclass. Until they are set, Id is 0, the
    /// strings are null and CreateDate is DateTime.MinValue.
    /// </summary>
    public abstract class ChannelInfo : DataComponentBase
    {
        #region Private Members (-)
        protected DateTime createDate;
        protected string icon=null;
        protected int id=0;
        protected int model=0;
        protected string path=null;
        protected string name=null;
        protected int orders=0;
        protected byte status=0;
        protected byte style=0;
        protected string title=null;
        protected string url=null;
        #endregion

        #region Public Properties (-)
		/// <summary>
		/// Gets and sets the CreateDate
		/// <para>描述：频道创建日期</para>
		/// </summary>
        public DateTime CreateDate
        {
            get { return createDate; }
            set{ createDate = value; }
        }

		/// <summary>
		/// Gets and sets the Icon
		/// <para>描述：频道名称左侧图标</para>
		/// </summary>
        public string Icon
        {
            get { return icon; }
            set{ icon = value; }
        }

		/// <summary>
		/// Gets and sets the Id
		/// <para>描述：频道编号</para>
		/// </summary>
        public int Id
        {
            get { return id; }
            set{ id = value; }
        }

		/// <summary>
		/// Gets and sets the Path
		/// <para>描述：频道页面文件路径</para>
		/// </summary>
        public string Path
        {
            get { return path; }
            set{ path = value; }
        }

		/// <summary>
		/// Gets and sets the Model
		/// <para>描述：频道模式</para>
		/// </summary>
        public int Model
        {
            // Model, Status and Style keep raw numbers in model, status and style. Channel
            // declares enum properties with the same names that hide these and use their own
            // fields, so Channel.Parse never fills these three.
            get { return model; }
            set{ model = value; }
        }

		/// <summary>
		/// Gets and sets the Name
		/// <para>描述：频道名称</para>
		/// </summary>
        public string Name
        {
            get { return name; }
            set{ name = value; }
        }

		/// <summary>
		/// Gets and sets the Orders
		/// <para>描述：频道显示顺序</para>
		/// </summary>
        public int Orders
        {
            // There is no range check here, so equal and negative display orders are kept as
            // given.
            get { return orders; }
            set{ orders = value; }
        }

		/// <summary>
		/// Gets and sets the Status
		/// <para>描述：频道状态</para>
		/// </summary>
        public byte Status
        {
            get { return status; }
            set{ status = value; }
        }

		/// <summary>
		/// Gets and sets the Style
		/// <para>描述：频道类型</para>
		/// </summary>
        public byte Style
        {
            get { return style; }
            set{ style = value; }
        }

		/// <summary>
		/// Gets and sets the Title
		/// <para>描述：频道标题</para>
		/// </summary>
        public string Title
        {
            get { return title; }
            set{ title = value; }
        }

		/// <summary>
		/// Gets and sets the Url
		/// <para>描述：频道Url地址</para>
		/// </summary>
        public string Url
        {
            get { return url; }
            set{ url = value; }
        }
        #endregion
    }
}
