/*
 * Converts objects to and from XML text with XmlSerializer. XmlSerializerToText writes indented
 * XML with no declaration, and XmlDeserializerFormText reads such text back into an instance of
 * the type it is given.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TelriNia.Framework.Utility
{
    public static class Serializer
    {
        /// <summary>
        /// XmlSerializer output without XML declaration and without namespace declarations,
        /// so the root start tag is the bare element name.
        /// </summary>
        public static string XmlSerializerToText(object value)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Binding the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd declarations to the root element.
            namespaces.Add(string.Empty, string.Empty);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = true;

            using (StringWriter text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text, settings))
                {
                    // The type comes from value.GetType(), so a null value throws
                    // NullReferenceException, and a derived object is written as its own type.
                    new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);
                }
                return text.ToString();
            }
        }

        public static object XmlDeserializerFormText(Type type, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
