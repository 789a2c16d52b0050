using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// A component built from one database row.
    /// </summary>
    public abstract class DataComponentBase : ComponentBase
    {
        public abstract void Parse(IDataRecord dr);

        /// <summary>
        /// The component's own element (from WriteXml), for XSLT extension functions.
        /// </summary>
        public XPathNodeIterator Iterator
        {
            get
            {
                StringBuilder xml = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(xml))
                {
                    WriteXml(writer);
                }
                XPathDocument document = new XPathDocument(new StringReader(xml.ToString()));
                return document.CreateNavigator().Select("/*");
            }
        }
    }
}
