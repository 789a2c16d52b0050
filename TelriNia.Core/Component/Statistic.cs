/*
 * Fills site-wide counters (blogs, comments, users, visits and others) from a data record and
 * writes them out as attributes of a Statistic XML element. Parse and WriteXml cover the same
 * twelve fields, inherited from StatisticInfo, so a field added to one should be added to the
 * other.
 */
using System;
using System.Xml;
using System.Data;
using TelriNia.Core.Model;

namespace TelriNia.Core.Component
{
    public class Statistic : TelriNia.Core.Model.StatisticInfo, TelriNia.Framework.Component.IComponentId
    {
        public Statistic() :base() { }

        /// <summary>
        /// Each column is unboxed with a direct cast, so a missing column fails, and a DBNull or a
        /// value of another numeric type, such as a long, raises InvalidCastException.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {
            blogs = (int)dr["Blogs"];
            bookMarks = (int)dr["BookMarks"];
            buildVersion = (int)dr["BuildVersion"];
            comments = (int)dr["Comments"];
            contacts = (int)dr["Contacts"];
            guestBooks = (int)dr["GuestBooks"];
            id = (int)dr["Id"];
            onlines = (int)dr["Onlines"];
            trackBacks = (int)dr["TrackBacks"];
            users = (int)dr["Users"];
            visits = (int)dr["Visits"];
            lastUpdate = (DateTime)dr["LastUpdate"];
        }

        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Statistic");
            writer.WriteAttributeString("Blogs", blogs + "");
            writer.WriteAttributeString("BookMarks", bookMarks + "");
            writer.WriteAttributeString("BuildVersion", buildVersion + "");
            writer.WriteAttributeString("Comments", comments + "");
            writer.WriteAttributeString("Contacts", contacts + "");
            writer.WriteAttributeString("GuestBooks", guestBooks + "");
            writer.WriteAttributeString("Id", id + "");
            writer.WriteAttributeString("Onlines", onlines + "");
            writer.WriteAttributeString("TrackBacks", trackBacks + "");
            writer.WriteAttributeString("Users", users + "");
            writer.WriteAttributeString("Visits", visits + "");
            // LastUpdate uses DateTime's default text form, which depends on the current culture.
            writer.WriteAttributeString("LastUpdate", lastUpdate + "");
            writer.WriteEndElement();
        }
    }
}
