/*
 * Abstract model of a link row with protected fields behind plain properties; Link.Parse assigns
 * these fields from a data record and Link.WriteXml reads them to write its attributes.
 */
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    /// <summary>
    /// 自定义链接 CSWLink 的信息模型
    /// </summary>
    /// <remarks>建议使用Wave Solution Generator工具生成</remarks>
    public abstract class LinkInfo : DataComponentBase
    {
        #region 类定义
        /// <summary>
        /// Fields are protected so Link can assign them directly; no setter checks its value, and
        /// strings stay null until set.
        /// </summary>
        protected int id;

        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        protected int channelId;

        public int ChannelId
        {
            get { return channelId; }
            set { channelId = value; }
        }
        protected string logoUrl;

        public string LogoUrl
        {
            get { return logoUrl; }
            set { logoUrl = value; }
        }
        protected string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        protected int orders;

        public int Orders
        {
            get { return orders; }
            set { orders = value; }
        }
        protected string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        protected string url;

        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        #endregion
    }
}
