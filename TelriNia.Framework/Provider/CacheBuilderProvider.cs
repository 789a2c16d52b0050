/*
 * Builds a cache file in two steps: components are written as XML into memory, then the chosen
 * stylesheet turns that XML into the file under the site's Cache folder.
 */
using System.IO;
using System.Xml;
using TelriNia.Framework.Utility;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Writes a CacheContext's components as a Cache document and transforms it with
    /// Themes/System.Cache/{StyleSheet} into the file Cache/{fileName}.
    /// </summary>
    public class CacheBuilderProvider
    {
        private static readonly CacheBuilderProvider instance = new CacheBuilderProvider();

        public static CacheBuilderProvider Instance()
        {
            return instance;
        }

        public void TransformToXmlFile(CacheContext context, string fileName)
        {
            MemoryStream buffer = new MemoryStream();
            // The writer is disposed before the transform, so all written XML is flushed to
            // buffer.
            using (XmlWriter writer = XsltFile.CreateWriter(buffer))
            {
                writer.WriteStartElement("Cache");
                context.Components.WriteItems(writer);
                writer.WriteEndElement();
            }

            string folder = Path.Combine(PathUtility.RootPath, "Cache");
            // Does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            // FileMode.Create replaces an existing file of the same name.
            using (FileStream file = new FileStream(Path.Combine(folder, fileName), FileMode.Create))
            {
                XsltFile.Transform(XsltFile.Load(Path.Combine(PathUtility.RootPath, "Themes", "System.Cache", context.StyleSheet)), buffer, file);
            }
        }
    }
}
