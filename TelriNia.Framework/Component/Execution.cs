/*
 * Reports how long the current request has run. Timing starts at the request's timestamp, or at
 * construction when there is no web request.
 */
using System;
using System.Web;
using System.Xml;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// Time spent on the request so far: &lt;Execution Milliseconds="" Time=""/&gt;.
    /// </summary>
    public class Execution : IComponent
    {
        private readonly DateTime start;

        public Execution()
        {
            start = HttpContext.Current != null ? HttpContext.Current.Timestamp : DateTime.Now;
        }

        public void WriteXml(XmlWriter writer)
        {
            DateTime now = DateTime.Now;
            writer.WriteStartElement("Execution");
            // Elapsed time is cut down to whole milliseconds; e.g. 1.9 ms writes "1".
            writer.WriteAttributeString("Milliseconds", ((long)(now - start).TotalMilliseconds).ToString());
            // Local time on a 24-hour clock.
            writer.WriteAttributeString("Time", now.ToString("yyyy-MM-dd HH:mm:ss"));
            writer.WriteEndElement();
        }
    }
}
