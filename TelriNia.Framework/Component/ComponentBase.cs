/*
 * Abstract base whose subclasses each write their own XML element.
 */
using System.Xml;

namespace TelriNia.Framework.Component
{
    public abstract class ComponentBase : IComponent
    {
        public abstract void WriteXml(XmlWriter writer);
    }
}
