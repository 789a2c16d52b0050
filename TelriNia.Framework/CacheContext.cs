using TelriNia.Framework.Component;

namespace TelriNia.Framework
{
    /// <summary>
    /// Components and the System.Cache stylesheet for writing one cache file.
    /// </summary>
    public class CacheContext
    {
        private readonly ComponentCollection<IComponent> components = new ComponentCollection<IComponent>();

        public ComponentCollection<IComponent> Components
        {
            get { return components; }
        }

        public string StyleSheet { get; set; }
    }
}
