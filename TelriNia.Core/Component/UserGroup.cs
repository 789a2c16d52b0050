/*
 * Maps one row of the front-end member group table onto a UserGroup and serializes it as a
 * UserGroup XML element. Parse and WriteXml cover the same nine columns.
 */
using System.Data;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自动生成【C#实体类】前台会员组表
    /// </summary>
    public class UserGroup : UserGroupInfo, IComponentId
    {
        #region 构造函数
        public UserGroup() { }
        #endregion
        #region 重写
        public override void Parse(IDataRecord dr)
        {
            // Each column is read by name with a direct cast, so the reader must expose every one
            // of these columns. None of them may be DBNull, or the cast throws
            // InvalidCastException; a missing column name throws from the indexer.
            this.dedication = (int)dr["Dedication"];
            this.description = (string)dr["Description"];
            this.id = (int)dr["Id"];
            this.name = (string)dr["Name"];
            this.orders = (int)dr["Orders"];
            this.parentId = (int)dr["ParentId"];
            this.roleId = (int)dr["RoleId"];
            this.title = (string)dr["Title"];
            this.titleImage = (string)dr["TitleImage"];
        }
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("UserGroup");
            // Integer fields become text through ToString by string concatenation, and string
            // fields are written as stored.
            writer.WriteAttributeString("Dedication", this.dedication + "");
            writer.WriteAttributeString("Description", this.description);
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("Name", this.name);
            writer.WriteAttributeString("Orders", this.orders + "");
            writer.WriteAttributeString("ParentId", this.parentId + "");
            writer.WriteAttributeString("RoleId", this.roleId + "");
            writer.WriteAttributeString("Title", this.title);
            writer.WriteAttributeString("TitleImage", this.titleImage);
            writer.WriteEndElement();
        }
        #endregion
    }
}
