/*
 * Tag row type that reads Blogs, CreateDate, Id and Name from a data record and writes them as
 * attributes of a single Tag XML element.
 */
using System;
using System.Data;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    public class Tag : TelriNia.Core.Model.TagInfo, IComponentId
    {
        #region Construction (+)
        public Tag()
        {
        }
        #endregion

        #region IComponent Members (+)
        #region Data Filling (-)
        public override void Parse(IDataRecord dr)
        {

            // Direct casts unbox, so each column must be non-null and of exactly the cast type.
            blogs = (Int32) dr["Blogs"];
            createDate = (DateTime) dr["CreateDate"];
            id = (Int32) dr["Id"];
            name = (String) dr["Name"];
        }
        #endregion

        #region XML Serialization (-)
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("Tag");
            writer.WriteAttributeString("Blogs", blogs.ToString());
            writer.WriteAttributeString("CreateDate", createDate.ToString());
            writer.WriteAttributeString("Id", id.ToString());
            writer.WriteAttributeString("Name", name);
            writer.WriteEndElement();
        }
        #endregion
        #endregion
    }
}
