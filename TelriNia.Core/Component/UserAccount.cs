/*
 * Maps a user account row to and from the model. Parse fills the fields from an IDataRecord, and
 * WriteXml writes them as attributes of one element named by ElementName. Sex and Status are
 * redeclared as enum-typed fields and properties that hide the byte ones in UserAccountInfo, so
 * Parse and WriteXml use these, while the base byte fields keep their default. Guest builds a
 * fresh, unsaved account on each read.
 */
using System;
using System.Data;
using System.Net;
using System.Web;
using System.Xml;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core.Business;

namespace TelriNia.Core.Component
{
    public class UserAccount : TelriNia.Core.Model.UserAccountInfo, IComponentId
    {
        /// <summary>
        /// Each read makes a new instance stamped with the current time and the request's IP. Other
        /// fields keep the UserAccountInfo defaults, and Id stays 0.
        /// </summary>
        public static UserAccount Guest
        {
            get { return new UserAccount
            {
                LastLoginTime = DateTime.Now,
                lastLoginIp = ServerContext.Current.IPAddress                
            }; }
        }

        /// <summary>
        /// Starts as Secrecy until Parse or a setter changes it.
        /// </summary>
        UserGenderType sex = UserGenderType.Secrecy;

        public new UserGenderType Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        UserStatusType status;

        public new UserStatusType Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Set when the instance is created. Parse does not read it, but WriteXml writes it.
        /// </summary>
        DateTime refreshTime = DateTime.Now;

        public DateTime RefreshTime
        {
            get { return refreshTime; }
            set { refreshTime = value; }
        }

        public override void Parse(IDataRecord dr)
        {
            // Every column must exist and hold a non-null value of the cast type, since each is
            // unboxed directly and a DBNull value fails the cast.
            this.email = (String)dr["Email"];
            this.groupId = (Int32)dr["GroupId"];
            this.id = (Int32)dr["Id"];
            this.lastLoginIp = (String)dr["LastLoginIp"];
            this.lastLoginTime = (DateTime)dr["LastLoginTime"];
            this.logins = (Int32)dr["Logins"];
            this.nickname = (String)dr["Nickname"];
            this.regIp = (String)dr["RegIp"];
            this.regTime = (DateTime)dr["RegTime"];
            this.sex = (UserGenderType)dr["Sex"];
            this.status = (UserStatusType)dr["Status"];
            this.tempTicket = (String)dr["TempTicket"];
            this.todayLoginErrors = (Int32)dr["TodayLoginErrors"];
            this.userName = (String)dr["UserName"];
            this.userPass = (String)dr["UserPass"];
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Numbers, dates and enums become text through + "", so dates use the current
            // culture's format and enums are written by name. UserPass, which Parse reads, is not
            // written.
            writer.WriteStartElement(_rootName);

            writer.WriteAttributeString("Email", this.email);
            writer.WriteAttributeString("GroupId", this.groupId + "");
            writer.WriteAttributeString("Id", this.id + "");
            writer.WriteAttributeString("LastLoginIp", this.lastLoginIp);
            writer.WriteAttributeString("LastLoginTime", this.lastLoginTime + "");
            writer.WriteAttributeString("Logins", this.logins + "");
            writer.WriteAttributeString("Nickname", this.nickname);
            writer.WriteAttributeString("RegIp", this.regIp);
            writer.WriteAttributeString("RegTime", this.regTime + "");
            writer.WriteAttributeString("Sex", this.sex + "");
            writer.WriteAttributeString("Status", this.status + "");
            writer.WriteAttributeString("TempTicket", this.tempTicket);
            writer.WriteAttributeString("TodayLoginErrors", this.todayLoginErrors + "");
            writer.WriteAttributeString("UserName", this.userName);

            writer.WriteAttributeString("RefreshTime", this.refreshTime + "");
            writer.WriteEndElement();
        }

        private String _rootName = "UserAccount";

        public string ElementName
        {
            get { return _rootName; }
            set { _rootName = value; }
        }
    }
}
