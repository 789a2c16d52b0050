/*
 * Concrete link component: Parse fills the protected LinkInfo fields from one data record, and
 * WriteXml writes them back out as a single Link element whose attribute names match the column
 * names.
 */
using System.Data;
using System.Xml;
using TelriNia.Framework.Component;
using TelriNia.Core.Model;
using TelriNia.Core.Business;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自定义链接 CSWLink 的信息模型
    /// </summary>
    /// <remarks>建议使用Wave Solution Generator工具生成</remarks>
    public class Link : LinkInfo, IComponentId
    {
        public Link()
        {
        }

        public override void Parse(IDataRecord dr)
        {
            // Direct casts require each column to be non-null and of exactly this type; a DBNull
            // value makes the cast throw InvalidCastException.
            id = (int)dr["Id"];
            channelId = (int)dr["ChannelId"];
            logoUrl = (string)dr["LogoUrl"];
            name = (string)dr["Name"];
            orders = (int)dr["Orders"];
            title = (string)dr["Title"];
            url = (string)dr["Url"];
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Link");
            // Concatenating with "" turns the integer fields into their decimal string form.
            writer.WriteAttributeString("Id", id + "");
            writer.WriteAttributeString("ChannelId", channelId + "");
            writer.WriteAttributeString("LogoUrl", logoUrl);
            writer.WriteAttributeString("Name", name);
            writer.WriteAttributeString("Orders", orders + "");
            writer.WriteAttributeString("Title", title);
            writer.WriteAttributeString("Url", url);
            writer.WriteEndElement();
        }
    }
}
