using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace TelriNia.Framework.Provider
{
    /// <summary>
    /// Shared steps of the page and cache builders: the writer for the XML document and the
    /// transform with a compiled stylesheet, cached per file path until the file changes.
    /// </summary>
    internal static class XsltFile
    {
        private static readonly Dictionary<string, XslCompiledTransform> transforms = new Dictionary<string, XslCompiledTransform>();
        private static readonly Dictionary<string, System.DateTime> loaded = new Dictionary<string, System.DateTime>();

        internal static XslCompiledTransform Load(string path)
        {
            lock (transforms)
            {
                XslCompiledTransform transform;
                System.DateTime written = File.GetLastWriteTimeUtc(path);
                if (!transforms.TryGetValue(path, out transform) || loaded[path] != written)
                {
                    loaded[path] = written;
                    transform = new XslCompiledTransform();
                    transform.Load(path, new XsltSettings(true, false), new XmlUrlResolver());
                    transforms[path] = transform;
                }
                return transform;
            }
        }

        /// <summary>
        /// Creates a writer into buffer that lets components write raw, already well-formed XML.
        /// </summary>
        internal static XmlWriter CreateWriter(MemoryStream buffer)
        {
            return XmlWriter.Create(buffer, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
        }

        /// <summary>
        /// Transforms the document in buffer into output as UTF-8; the output stream is left open.
        /// </summary>
        internal static void Transform(XslCompiledTransform transform, MemoryStream buffer, Stream output)
        {
            buffer.Position = 0;
            XPathDocument document = new XPathDocument(buffer);
            StreamWriter writer = new StreamWriter(output, new UTF8Encoding(false));
            XmlWriter results = XmlWriter.Create(writer, transform.OutputSettings);
            transform.Transform(document, XsltArgumentProvider.Arguments, results, new MissingFileResolver());
            results.Flush();
            writer.Flush();
        }

        /// <summary>
        /// Answers document() of a file that does not exist (yet, like the cache files before the
        /// first cache write) with an empty document.
        /// </summary>
        private class MissingFileResolver : XmlUrlResolver
        {
            public override object GetEntity(System.Uri absoluteUri, string role, System.Type ofObjectToReturn)
            {
                if (absoluteUri.IsFile && !File.Exists(absoluteUri.LocalPath))
                {
                    return new MemoryStream(Encoding.UTF8.GetBytes("<Empty/>"));
                }
                return base.GetEntity(absoluteUri, role, ofObjectToReturn);
            }
        }
    }
}
