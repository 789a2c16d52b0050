/*
 * Holds a file's name, size and last write time and writes them as one XML element, named File
 * unless ElementName sets another name.
 */
using System;
using System.Xml;
using System.Data;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    public class Database : DataComponentBase
    {
        private string fileName = string.Empty;
        private double fileSize;
        private DateTime writeTime;
        private string rootName = "File";

        public Database() : base() { }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public double FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public DateTime WriteTime
        {
            get { return writeTime; }
            set { writeTime = value; }
        }

        /// <summary>
        /// Write-only setter; it replaces the element name that WriteXml opens with.
        /// </summary>
        public string ElementName
        {
            set { rootName = value; }
        }

        /// <summary>
        /// Reads nothing from the record, so values come only through the property setters.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {

        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(rootName);
            writer.WriteAttributeString("FileName", fileName);
            // Size and time become text by string concatenation, so their format follows the
            // current culture.
            writer.WriteAttributeString("FileSize", fileSize + "");
            writer.WriteAttributeString("WriteTime", writeTime + "");
            writer.WriteEndElement();
        }
    }
}
