using System.Xml;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Anything that writes itself into the page or cache XML document.
    /// </summary>
    public interface IComponent
    {
        void WriteXml(XmlWriter writer);
    }
}
