/*
 * Channel row type that fills ChannelInfo's fields from a data record and writes them out as one
 * Channel XML element. Model, Status and Style are re-declared as enums backed by this class's own
 * fields, hiding the numeric base properties of the same names. Parse and WriteXml touch only
 * these enum fields, never the base ones.
 */
using System;
using System.Data;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    public class Channel : TelriNia.Core.Model.ChannelInfo, IComponentId
    {
        #region Construction (+)
        public Channel()
        {
        }

        private ChannelModelType model;
        private ChannelStatusType status;
        private ChannelStyleType style;
        #endregion

        #region Properties (+)
        public ChannelModelType Model
        {
            get { return model; }
            set{ model = value;}
        }

        public ChannelStatusType Status
        {
            get { return status; }
            set{ status = value;}
        }

        public ChannelStyleType Style
        {
            get { return style; }
            set{ style = value;}
        }
        #endregion

        #region IComponent Members (+)
        #region Data Filling (-)
        public override void Parse(IDataRecord dr)
        {

            // Direct casts unbox, so every column must be non-null and of exactly the cast type.
            // For the three enum columns, the stored type must equal the enum's underlying type.
            createDate = (DateTime) dr["CreateDate"];
            icon = (String) dr["Icon"];
            id = (Int32) dr["Id"];
            name = (String) dr["Name"];
            path = (String) dr["Path"];
            model = (ChannelModelType) dr["Model"];
            status = (ChannelStatusType) dr["Status"];
            style = (ChannelStyleType) dr["Style"];
            orders = (Int32) dr["Orders"];
            title = (String) dr["Title"];
            url = (String) dr["Url"];
        }
        #endregion

        #region XML Serialization (-)
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Channel");
            // Dates use DateTime.ToString() and so the current culture; enums are written by name.
            writer.WriteAttributeString("CreateDate", createDate.ToString());
            writer.WriteAttributeString("Icon", icon);
            writer.WriteAttributeString("Id", id.ToString());
            writer.WriteAttributeString("Name", name);
            writer.WriteAttributeString("Path", path);
            writer.WriteAttributeString("Model", model.ToString());
            writer.WriteAttributeString("Status", status.ToString());
            writer.WriteAttributeString("Style", style.ToString());
            writer.WriteAttributeString("Orders", orders.ToString());
            writer.WriteAttributeString("Title", title);
            writer.WriteAttributeString("Url", url);
            writer.WriteEndElement();
        }
        #endregion
        #endregion
    }
}
