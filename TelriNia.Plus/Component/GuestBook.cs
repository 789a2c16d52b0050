/*
 * Guest book entity that fills its fields from a data record and writes them out as one XML
 * element. It hides the byte Status of GuestBookInfo with its own GbookStatusType field and
 * property. Code holding a GuestBook sees the enum, while code holding a GuestBookInfo sees the
 * separate base byte field. Parse and WriteXml use only the enum field.
 */
using System;
using TelriNia.Core;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Plus.DAO;
using TelriNia.Plus.Model;

namespace TelriNia.Plus.Component
{
    /// <summary>
    /// 简易留言表实体信息类。
    /// 清单说明：
    /// Content 字段不能为 0 。
    /// CreateDate 字段不能为 0 。
    /// Email 字段不能为 0 。
    /// Id 字段为:自动增加  。
    /// Ip 字段不能为 0 。
    /// NickName 字段不能为 0 。
    /// Status 字段为:状态   枚举类型见 GbookStatusType 。
    /// Title 字段不能为 0 。
    /// UserId 字段为:会员ID  。
    /// </summary>
    public class GuestBook : GuestBookInfo, IComponentId
    {
        /// <exclude/>
        private new GbookStatusType status;

        public GuestBook()
        {

        }

        /// <summary>
        /// Reading or writing Status through a GuestBook reference touches only the enum field and
        /// leaves the base byte status unchanged.
        /// </summary>
        public new GbookStatusType Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 通过一个IDataReader实例解析一个新的GuestBook实例。
        /// </summary>
        /// <param name="dr">IDataReader实例</param>
        public override void Parse(System.Data.IDataRecord dr)
        {
            // Each column is cast straight to its field type, so the record must hold all ten
            // named columns with values of these types.
            content = (String)dr["Content"];
            createDate = (DateTime)dr["CreateDate"];
            email = (String)dr["Email"];
            id = (Int32)dr["Id"];
            ip = (String)dr["Ip"];
            nickName = (String)dr["NickName"];
            status = (GbookStatusType)dr["Status"];
            threadId = (Int32)dr["ThreadId"];
            title = (String)dr["Title"];
            userId = (Int32)dr["UserId"];
        }

        /// <summary>
        /// 转换为XmlDocument格式数据。
        /// </summary>
        /// <param name="writer">XmlWriter实例</param>
        public override void WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement("GuestBook");
            writer.WriteAttributeString("Content", this.content);
            // Non-string values become text by concatenation with an empty string. CreateDate
            // therefore uses the current culture's date format, and Status writes the enum name,
            // for example Public rather than 1.
            writer.WriteAttributeString("CreateDate", this.createDate + "");
            writer.WriteAttributeString("Email", this.email);
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("Ip", this.ip);
            writer.WriteAttributeString("NickName", this.nickName);
            writer.WriteAttributeString("Status", this.status + "");
            writer.WriteAttributeString("ThreadId", this.threadId + "");
            writer.WriteAttributeString("Title", this.title);
            writer.WriteAttributeString("UserId", this.userId + "");
            writer.WriteEndElement();
        }
    }
}
