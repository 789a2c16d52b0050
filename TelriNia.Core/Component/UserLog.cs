/*
 * Turns one row of the admin session log table into a UserLog and writes it out as a UserLog XML
 * element. This class holds EventStyle and State as UserLogStyleType and UserLogStateType values.
 * Parse fills them through enum casts, and WriteXml writes them together with the inherited
 * fields.
 */
using System.Data;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自动生成【C#实体类】管理后台会话日志记录表
    /// </summary>
    public class UserLog : UserLogInfo, IComponentId
    {
        #region 构造函数
        public UserLog() { }
        #endregion
        #region 扩展属性
        /// <summary>
        /// 将 EventStyle 属性解释为 UserLogStyleType 类型
        /// </summary>
        private UserLogStyleType eventStyle;
        public UserLogStyleType EventStyle
        {
            get { return eventStyle; }
            set { eventStyle = value; }
        }
        /// <summary>
        /// 将 State 属性解释为 UserLogStateType 类型
        /// </summary>
        private UserLogStateType state;
        public UserLogStateType State
        {
            get { return state; }
            set { state = value; }
        }
        #endregion
        #region 重写
        public override void Parse(IDataRecord dr)
        {
            this.createDate = (System.DateTime)dr["CreateDate"];
            this.eventId = (int)dr["EventId"];
            // Both enum casts unbox the column value, which works only when its boxed type matches
            // the enum's underlying type exactly. The other casts throw when their column is
            // DBNull.
            eventStyle = (UserLogStyleType)dr["EventStyle"];
            this.id = (int)dr["Id"];
            this.iP = (string)dr["IP"];
            this.memo = (string)dr["Memo"];
            this.state = (UserLogStateType)dr["State"];
            this.userName = (string)dr["UserName"];
            this.userPass = (string)dr["UserPass"];
        }
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("UserLog");
            writer.WriteAttributeString("CreateDate", this.createDate + "");
            writer.WriteAttributeString("EventId", this.eventId + "");
            // The enum fields are written through ToString, which gives the member name for
            // defined values and the number otherwise. IP, the names and the other strings are
            // written unchanged.
            writer.WriteAttributeString("EventStyle", this.eventStyle + "");
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("IP", this.iP);
            writer.WriteAttributeString("Memo", this.memo);
            writer.WriteAttributeString("State", this.state + "");
            writer.WriteAttributeString("UserName", this.userName);
            writer.WriteAttributeString("UserPass", this.userPass);
            writer.WriteEndElement();
        }
        #endregion
    }
}
