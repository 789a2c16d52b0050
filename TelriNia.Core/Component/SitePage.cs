/*
 * Maps one row of the site page table onto a SitePage and writes it back out as one SitePage XML
 * element. Parse copies each named column into the inherited fields, except Mode, which this class
 * holds as a PageModeStyle. WriteXml emits the same fields as attributes.
 */
using System.Data;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自动生成【C#实体类】站点微频道分类表
    /// </summary>
    public class SitePage : SitePageInfo, IComponentId
    {
        #region 构造函数
        public SitePage() { }
        #endregion
        #region 扩展属性
        /// <summary>
        /// 将 Mode 属性解释为 PageModeStyle 类型
        /// </summary>
        private PageModeStyle mode;
        public PageModeStyle Mode
        {
            get { return mode; }
            set { mode = value; }
        }
        #endregion
        #region 重写
        public override void Parse(IDataRecord dr)
        {
            this.createDate = (System.DateTime)dr["CreateDate"];
            this.html = (string)dr["Html"];
            this.id = (int)dr["Id"];
            this.orders = (int)dr["Orders"];
            // Unboxing to an enum succeeds only when the column's boxed type is exactly the enum's
            // underlying type. A DBNull in any of these columns throws InvalidCastException.
            this.mode = (PageModeStyle)dr["Mode"];
            this.name = (string)dr["Name"];
            this.title = (string)dr["Title"];
            this.updateDate = (System.DateTime)dr["UpdateDate"];
            this.url = (string)dr["Url"];
        }
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("SitePage");
            // Non-string values become text by concatenation with an empty string, which calls
            // ToString. Dates therefore follow the current culture, and Mode is written as its
            // member name, or as its number when the value is undefined.
            writer.WriteAttributeString("CreateDate", this.createDate + "");
            writer.WriteAttributeString("Html", this.html);
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("Mode", this.mode + "");
            writer.WriteAttributeString("Orders", this.orders + "");
            writer.WriteAttributeString("Name", this.name);
            writer.WriteAttributeString("Title", this.title);
            writer.WriteAttributeString("UpdateDate", this.updateDate + "");
            writer.WriteAttributeString("Url", this.url);
            writer.WriteEndElement();
        }
        #endregion
    }
}
