using System.Collections.Generic;
using System.Xml;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// A list of components written as &lt;Collection Type="" Count=""&gt; with its non-null items;
    /// a paged result also carries PageIndex, PageSize, Records, PageCount and UrlParams.
    /// </summary>
    public class ComponentCollection<T> : List<T>, IComponent where T : IComponent
    {
        public PagingComponent Paging { get; set; }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Collection");
            writer.WriteAttributeString("Type", typeof(T).Name);
            writer.WriteAttributeString("Count", Count.ToString());
            if (Paging != null)
            {
                writer.WriteAttributeString("PageIndex", Paging.PageIndex.ToString());
                writer.WriteAttributeString("PageSize", Paging.PageSize.ToString());
                writer.WriteAttributeString("Records", Paging.PageComponent.Records.ToString());
                writer.WriteAttributeString("PageCount", Paging.PageCount.ToString());
                writer.WriteAttributeString("UrlParams", Paging.UrlParams.ToString());
            }
            WriteItems(writer);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each non-null item, without the Collection element (the page and cache builders
        /// write their components this way).
        /// </summary>
        internal void WriteItems(XmlWriter writer)
        {
            foreach (T item in this)
            {
                if (item != null)
                {
                    item.WriteXml(writer);
                }
            }
        }
    }
}
