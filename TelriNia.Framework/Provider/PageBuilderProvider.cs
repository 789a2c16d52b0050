using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Xml;
using System.Xml.Xsl;
using TelriNia.Framework.Utility;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Writes a request's variables and components as a Page document and transforms it with
    /// Themes/{Theme}/{StyleSheet} into the response.
    /// </summary>
    public class PageBuilderProvider
    {
        private static readonly PageBuilderProvider instance = new PageBuilderProvider();

        public static PageBuilderProvider Instance()
        {
            return instance;
        }

        public void Transform(ServerContextBase context, Stream output)
        {
            context.PreTransform();
            XslCompiledTransform transform = XsltFile.Load(Path.Combine(PathUtility.RootPath, "Themes", context.Theme, context.StyleSheet));
            HttpContext http = context.HttpContext;

            MemoryStream buffer = new MemoryStream();
            using (XmlWriter writer = XsltFile.CreateWriter(buffer))
            {
                writer.WriteStartElement("Page");
                writer.WriteAttributeString("Theme", context.Theme);
                writer.WriteAttributeString("StyleSheet", context.StyleSheet);
                writer.WriteAttributeString("Path", http == null ? string.Empty : http.Request.Path);
                writer.WriteAttributeString("Query", http == null ? string.Empty : http.Request.Url.Query.TrimStart('?'));
                writer.WriteStartElement("Variables");
                foreach (KeyValuePair<string, object> variable in context.Variables)
                {
                    writer.WriteStartElement("Variable");
                    writer.WriteAttributeString("Name", variable.Key);
                    writer.WriteString(Convert.ToString(variable.Value));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                context.Components.WriteItems(writer);
                writer.WriteEndElement();
            }

            // A content type set by the page is kept; otherwise it follows the stylesheet's output method.
            if (http != null && http.Response.ContentType == "text/html")
            {
                if (transform.OutputSettings.OutputMethod == XmlOutputMethod.Xml)
                {
                    http.Response.ContentType = "text/xml";
                }
                else if (transform.OutputSettings.OutputMethod == XmlOutputMethod.Text)
                {
                    http.Response.ContentType = "text/plain";
                }
            }
            XsltFile.Transform(transform, buffer, output);
        }
    }
}
