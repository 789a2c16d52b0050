/*
 * Represents an administrator account: Parse fills the inherited protected fields from a data
 * record, and WriteXml writes them as attributes of a single XML element. The element name starts
 * as "AdminAccount" and can be changed through ElementName before WriteXml runs. Parse reads every
 * column, including UserPass, but WriteXml leaves UserPass out of its output.
 */
using System;
using System.Xml;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class AdminAccount : AdminAccountInfo, IComponentId
    {
        #region Const

        private string _rootName = "AdminAccount";
        #endregion

        #region Constructor

        public AdminAccount()
        {
        }
        #endregion

        #region Parse WriteXml

        /// <summary>
        /// 数据装载
        /// </summary>
        public override void Parse(System.Data.IDataRecord dr)
        {
            // Each column is read with a direct cast, so a DBNull value or a column of another
            // type throws InvalidCastException.
            createDate = (System.DateTime)dr["CreateDate"];
            createUser = (string)dr["CreateUser"];
            todayLoginErrors = (int)dr["TodayLoginErrors"];
            groupId = (int)dr["GroupId"];
            id = (int)dr["Id"];
            lastIp = (string)dr["LastIp"];
            lastLoginDate = (System.DateTime)dr["LastLoginDate"];
            userName = (string)dr["UserName"];
            userPass = (string)dr["UserPass"];
        }

        /// <summary>
        /// 读取Xml
        /// </summary>
        public override void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(_rootName);
            // Concatenating a DateTime or int with "" calls its ToString(), so the dates are
            // written in the current culture's format.
            writer.WriteAttributeString("CreateDate", createDate + "");
            writer.WriteAttributeString("CreateUser", createUser);
            writer.WriteAttributeString("TodayLoginErrors", todayLoginErrors + "");
            writer.WriteAttributeString("GroupId", groupId + "");
            writer.WriteAttributeString("Id", id + "");
            writer.WriteAttributeString("LastIp", lastIp);
            writer.WriteAttributeString("LastLoginDate", lastLoginDate + "");
            writer.WriteAttributeString("UserName", userName);
            writer.WriteEndElement();
        }
        #endregion

        #region Public Property

        /// <summary>
        /// Changes the name of the element that WriteXml writes. It does not affect what Parse
        /// reads.
        /// </summary>
        public string ElementName
        {
            get
            {
                return _rootName;
            }
            set
            {
                _rootName = value;
            }
        }
        #endregion
    }
}
