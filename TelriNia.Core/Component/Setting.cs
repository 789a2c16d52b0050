/*
 * Parse fills the inherited fields (buildVersion, defaultWebConfig, id, updateDate, webConfig)
 * from one data record row, and WriteXml writes them out as a single Setting XML element.
 */
using System;
using System.Xml;
using System.Data;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;


namespace TelriNia.Core.Component
{
    public class Setting : SettingInfo, IComponentId
    {
        #region Constructors

        public Setting() { }

        #endregion
        #region IParsing Members

        /// <summary>
        /// Each column is cast directly, so a DBNull or differently typed column throws
        /// InvalidCastException, and any fields assigned before that column keep their new values.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {
            this.buildVersion = (int)dr["BuildVersion"];
            this.defaultWebConfig = (string)dr["DefaultWebConfig"];
            this.id = (int)dr["Id"];
            this.updateDate = (DateTime)dr["UpdateDate"];
            this.webConfig = (string)dr["WebConfig"];

        }
        #endregion

        #region IXmlWrite Members

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Setting");
            writer.WriteAttributeString("BuildVersion", buildVersion + "");
            writer.WriteAttributeString("Id", id + "");
            // updateDate + "" formats through DateTime.ToString with the current thread culture,
            // so this attribute text varies with culture; defaultWebConfig is never written.
            writer.WriteAttributeString("UpdateDate", updateDate + "");

            if (webConfig != null)
            {
                writer.WriteStartElement("WebConfig");
                // WriteRaw copies webConfig without escaping, so it must already be well-formed
                // XML or the resulting document is invalid.
                writer.WriteRaw(webConfig);
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }
        #endregion

    }
}
