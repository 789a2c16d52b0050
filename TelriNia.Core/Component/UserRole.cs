/*
 * Reads the four columns of the admin permission table (Id, Memo, Name and Permission) into a
 * UserRole and writes the same four back as attributes of a UserRole XML element.
 */
using System.Data;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自动生成【C#实体类】系统后台管理员许可权表
    /// </summary>
    public class UserRole : UserRoleInfo, IComponentId
    {
        #region 构造函数
        public UserRole() { }
        #endregion
        #region 重写
        public override void Parse(IDataRecord dr)
        {
            this.id = (int)dr["Id"];
            this.memo = (string)dr["Memo"];
            this.name = (string)dr["Name"];
            // Permission is copied as a plain string, and a DBNull in it or in Memo throws on the
            // cast.
            this.permission = (string)dr["Permission"];
        }
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("UserRole");
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("Memo", this.memo);
            writer.WriteAttributeString("Name", this.name);
            writer.WriteAttributeString("Permission", this.permission);
            writer.WriteEndElement();
        }
        #endregion
    }
}
