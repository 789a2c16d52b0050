/*
 * Blog entity that adds source, mode and top-level enum fields to the BlogInfo fields. Parse fills
 * all twenty fields from a data record, and WriteXml writes the same twenty fields as attributes
 * of one Blog element, so a new column has to be added to both.
 */
using System.Data;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    public class Blog : BlogInfo, IComponentId
    {
        private BlogFromType from;
        private BlogModeType mode;
        private BlogTopType topLevel;
        public Blog()
        {
        }
        public BlogFromType From
		{
            get { return from; }
            set { from = value; }
        }
        public BlogModeType Mode
		{
            get { return mode; }
            set { mode = value; }
        }
        public BlogTopType TopLevel
		{
            get { return topLevel; }
            set { topLevel = value; }
        }
        /// <summary>
        /// Each column is cast directly, so a DBNull or a differently typed value in any column
        /// throws InvalidCastException. The enum casts unbox, so From, Mode and TopLevel must hold
        /// exactly the enum's underlying integer type.
        /// </summary>
        public override void Parse(IDataRecord dr)
        {
            categoryId = (int)dr["CategoryId"];
            comments = (int)dr["Comments"];
            content = (string)dr["Content"];
            createDate = (System.DateTime)dr["CreateDate"];
            from = (BlogFromType)dr["From"];
            fromUrl = (string)dr["FromUrl"];
            hits = (int)dr["Hits"];
            id = (int)dr["Id"];
            isComment = (bool)dr["IsComment"];
            lastLook = (System.DateTime)dr["LastLook"];
            mode = (BlogModeType)dr["Mode"];
            modify = (string)dr["Modify"];
            mood = (string)dr["Mood"];
            summary = (string)dr["Summary"];
            tags = (string)dr["Tags"];
            title = (string)dr["Title"];
            topLevel = (BlogTopType)dr["TopLevel"];
            userId = (int)dr["UserId"];
            nickname = (string)dr["Nickname"];
            weather = (string)dr["Weather"];
        }
        /// <summary>
        /// Non-string values are turned into text with + "", so enums appear by name (or number if
        /// undefined) and dates in the current culture's format.
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Blog");
            writer.WriteAttributeString("CategoryId", categoryId + "");
            writer.WriteAttributeString("Comments", comments + "");
            // XmlWriter escapes the attribute value, so markup in Content is stored as escaped
            // text inside the attribute.
            writer.WriteAttributeString("Content", content);
            writer.WriteAttributeString("CreateDate", createDate + "");
            writer.WriteAttributeString("From", from + "");
            writer.WriteAttributeString("FromUrl", fromUrl);
            writer.WriteAttributeString("Hits", hits + "");
            writer.WriteAttributeString("Id", id + "");
            writer.WriteAttributeString("IsComment", isComment + "");
            writer.WriteAttributeString("LastLook", lastLook + "");
            writer.WriteAttributeString("Mode", mode + "");
            writer.WriteAttributeString("Modify", modify);
            writer.WriteAttributeString("Mood", mood);
            writer.WriteAttributeString("Summary", summary);
            writer.WriteAttributeString("Tags", tags);
            writer.WriteAttributeString("Title", title);
            writer.WriteAttributeString("TopLevel", topLevel + "");
            writer.WriteAttributeString("UserId", userId + "");
            writer.WriteAttributeString("Nickname", nickname);
            writer.WriteAttributeString("Weather", weather);
            writer.WriteEndElement();
        }
    }
}
