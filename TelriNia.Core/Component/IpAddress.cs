/*
 * Maps a database row and an XML element to an IP record with a city, a country and two decimal
 * values, filling the protected fields of IpAddressInfo.
 */
using System.Data;
using System.Xml;

using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    public class IpAddress : IpAddressInfo, IComponentId
    {
        public override void Parse(IDataRecord dr)
        {
            // These are direct casts, so a NULL column (DBNull) or a column of another type throws
            // InvalidCastException.
            id = (int)dr["Id"];
            city = (string)dr["City"];
            country = (string)dr["Country"];
            ip1 = (decimal)dr["Ip1"];
            ip2 = (decimal)dr["Ip2"];
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Id is not written to the element.
            writer.WriteStartElement("IpAddress");
            writer.WriteAttributeString("City", city);
            writer.WriteAttributeString("Country", country);
            // The decimals are turned into text with the current culture.
            writer.WriteAttributeString("Ip1", ip1 + "");
            writer.WriteAttributeString("Ip2", ip2 + "");
            writer.WriteEndElement();
        }
    }
}
