/*
 * A typed, read-only view of the TelriNia.Framework section's attributes. Each property reads the
 * attribute of the same name through the base indexer, which returns it already converted to the
 * property's type. ConfigHelper.Core returns a new, empty instance when the section is not
 * configured, so callers get an object even then, with unset attributes read as defaults.
 */
using System.Configuration;

namespace TelriNia.Framework.Configuration
{
    /// <summary>
    /// The TelriNia.Framework configuration section: site-wide settings read by the core.
    /// </summary>
    public class CoreSection : ConfigurationSection
    {
        [ConfigurationProperty("BuildVersion")]
        public int BuildVersion
        {
            // The indexer yields a boxed int, so the cast unboxes it rather than parsing text.
            get { return (int)this["BuildVersion"]; }
        }

        [ConfigurationProperty("DefaultTheme")]
        public string DefaultTheme
        {
            get { return (string)this["DefaultTheme"]; }
        }

        [ConfigurationProperty("AppPrefix")]
        public string AppPrefix
        {
            get { return (string)this["AppPrefix"]; }
        }

        [ConfigurationProperty("CookiePrefix")]
        public string CookiePrefix
        {
            get { return (string)this["CookiePrefix"]; }
        }

        [ConfigurationProperty("SiteDomain")]
        public string SiteDomain
        {
            get { return (string)this["SiteDomain"]; }
        }

        /// <summary>
        /// Read as text; no format is imposed here.
        /// </summary>
        [ConfigurationProperty("SSO")]
        public string SSO
        {
            get { return (string)this["SSO"]; }
        }

        /// <summary>
        /// Cast like the other int settings; no lower or upper bound is enforced here.
        /// </summary>
        [ConfigurationProperty("MaxLoginErrors")]
        public int MaxLoginErrors
        {
            get { return (int)this["MaxLoginErrors"]; }
        }

        [ConfigurationProperty("CacheIntervalSecond")]
        public int CacheIntervalSecond
        {
            get { return (int)this["CacheIntervalSecond"]; }
        }

        [ConfigurationProperty("RegisterGroupId")]
        public int RegisterGroupId
        {
            get { return (int)this["RegisterGroupId"]; }
        }

        [ConfigurationProperty("GuestGroupId")]
        public int GuestGroupId
        {
            get { return (int)this["GuestGroupId"]; }
        }

        /// <summary>
        /// Type name of the XsltArgumentProvider subclass that supplies the XSLT extension objects.
        /// </summary>
        [ConfigurationProperty("XsltArgumentProvider")]
        public string XsltArgumentProvider
        {
            // Only the type name as text; nothing here loads or checks the type.
            get { return (string)this["XsltArgumentProvider"]; }
        }
    }
}
