/*
 * Reads the UrlMapping section: an on/off flag, a namespace string and a list of rewrite rules,
 * each with a name, a case flag, a pattern to look for and a target. The collection builds a
 * UrlMappingElement for each entry and keys it by Name; the public indexer reads entries by
 * position.
 */
using System.Configuration;

namespace TelriNia.Framework.Configuration
{
    /// <summary>
    /// The UrlMapping configuration section. It is only read; no URL is rewritten from it.
    /// </summary>
    public class UrlMappingSetcion : ConfigurationSection
    {
        [ConfigurationProperty("Enabled")]
        public bool Enabled
        {
            get { return (bool)this["Enabled"]; }
        }

        [ConfigurationProperty("XmlNs")]
        public string XmlNs
        {
            get { return (string)this["XmlNs"]; }
        }

        [ConfigurationProperty("Rewrites")]
        public UrlMappingCollection Rewrites
        {
            get { return (UrlMappingCollection)this["Rewrites"]; }
        }
    }

    public class UrlMappingCollection : ConfigurationElementCollection
    {
        public UrlMappingElement this[int index]
        {
            // BaseGet returns the element at that zero-based position, in configuration order.
            get { return (UrlMappingElement)BaseGet(index); }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new UrlMappingElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            // Name is the collection key, and IsRequired makes it present on every rule.
            return ((UrlMappingElement)element).Name;
        }
    }

    public class UrlMappingElement : ConfigurationElement
    {
        [ConfigurationProperty("Name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["Name"]; }
        }

        [ConfigurationProperty("IgnoreCase")]
        public bool IgnoreCase
        {
            get { return (bool)this["IgnoreCase"]; }
        }

        [ConfigurationProperty("LookFor")]
        public string LookFor
        {
            // LookFor and SendTo are plain strings; nothing here compiles or checks them.
            get { return (string)this["LookFor"]; }
        }

        [ConfigurationProperty("SendTo")]
        public string SendTo
        {
            get { return (string)this["SendTo"]; }
        }
    }
}
