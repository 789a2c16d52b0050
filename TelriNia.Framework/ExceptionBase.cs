/*
 * Lets a thrown exception double as a page component: it keeps kind, type, message and redirect
 * flag and writes them as one Exception element.
 */
using System;
using System.Xml;
using TelriNia.Framework.Component;

namespace TelriNia.Framework
{
    /// <summary>
    /// An exception that the site shows as a page: written as
    /// &lt;Exception Kind="" Type="" Message="" IsRedirect=""/&gt;.
    /// </summary>
    public class ExceptionBase : Exception, IComponent
    {
        private readonly string kind;
        private readonly string type;
        private readonly string message;
        private readonly bool isRedirect;

        /// <summary>
        /// Exception.Message falls back to type when message is null; e.g. an ErrorException for
        /// value Full with a null message reports "Full".
        /// </summary>
        protected ExceptionBase(string kind, string type, string message, bool isRedirect)
            : base(message ?? type)
        {
            this.kind = kind;
            this.type = type;
            this.message = message;
            this.isRedirect = isRedirect;
        }

        public bool IsRedirect
        {
            get { return isRedirect; }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Exception");
            writer.WriteAttributeString("Kind", kind);
            writer.WriteAttributeString("Type", type);
            // A null message is written as an empty attribute.
            writer.WriteAttributeString("Message", message ?? string.Empty);
            // bool.ToString writes "True" or "False", capitalised.
            writer.WriteAttributeString("IsRedirect", isRedirect.ToString());
            writer.WriteEndElement();
        }
    }
}
