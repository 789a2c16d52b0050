using System.Configuration;

namespace TelriNia.Framework.Configuration
{
    /// <summary>
    /// Access to the framework's configuration sections. A missing section reads as an empty one.
    /// </summary>
    public static class ConfigHelper
    {
        public static CoreSection Core
        {
            get { return (CoreSection)ConfigurationManager.GetSection("TelriNia.Framework") ?? new CoreSection(); }
        }

        public static UrlMappingSetcion UrlMapping
        {
            get { return (UrlMappingSetcion)ConfigurationManager.GetSection("UrlMapping") ?? new UrlMappingSetcion(); }
        }
    }
}
