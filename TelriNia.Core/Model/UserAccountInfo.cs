/*
 * Holds user account values in protected fields behind plain properties, for subclasses such as
 * UserAccount to fill directly. Email, Nickname and UserName start with preset values, so an
 * account that is never parsed, such as UserAccount.Guest, shows those values. Sex and Status are
 * stored as bytes here.
 */
using System;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    /// <summary>
    /// 说明:用户账户类别类定制,属性成员类
    /// </summary>
    public abstract partial class UserAccountInfo : DataComponentBase
    {
        protected string email = "guest@mail.example";
        protected int groupId;
        protected int id;
        protected string lastLoginIp;
        protected DateTime lastLoginTime;
        protected int logins;
        protected string nickname = "游客";
        protected string regIp;
        protected DateTime regTime;
        /// <summary>
        /// A subclass that redeclares sex and status, as UserAccount does, leaves these base bytes
        /// at 0, and the Sex and Status properties of this class read those bytes.
        /// </summary>
        protected byte sex;
        protected byte status;
        protected string tempTicket;
        protected int todayLoginErrors;
        protected string userName = "Guest";
        /// <summary>
        /// Filled by UserAccount.Parse, which does not write it back out in WriteXml.
        /// </summary>
        protected string userPass;

        /// <summary>
        /// Email 属性
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// GroupId 属性
        /// </summary>
        public int GroupId
        {
            get { return groupId; }
            set { groupId = value; }
        }

        /// <summary>
        /// Id 属性
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// LastLoginIp 属性
        /// </summary>
        public string LastLoginIp
        {
            get { return lastLoginIp; }
            set { lastLoginIp = value; }
        }

        /// <summary>
        /// LastLoginTime 属性
        /// </summary>
        public DateTime LastLoginTime
        {
            get { return lastLoginTime; }
            set { lastLoginTime = value; }
        }

        /// <summary>
        /// Logins 属性
        /// </summary>
        public int Logins
        {
            get { return logins; }
            set { logins = value; }
        }

        /// <summary>
        /// Nickname 属性
        /// </summary>
        public string Nickname
        {
            get { return nickname; }
            set { nickname = value; }
        }

        /// <summary>
        /// RegIp 属性
        /// </summary>
        public string RegIp
        {
            get { return regIp; }
            set { regIp = value; }
        }

        /// <summary>
        /// RegTime 属性
        /// </summary>
        public DateTime RegTime
        {
            get { return regTime; }
            set { regTime = value; }
        }

        /// <summary>
        /// Sex 属性
        /// </summary>
        public byte Sex
        {
            get { return sex; }
            set { sex = value; }
        }

        /// <summary>
        /// Status 属性
        /// </summary>
        public byte Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// TempTicket 属性
        /// </summary>
        public string TempTicket
        {
            get { return tempTicket; }
            set { tempTicket = value; }
        }

        /// <summary>
        /// TodayLoginErrors 属性
        /// </summary>
        public int TodayLoginErrors
        {
            get { return todayLoginErrors; }
            set { todayLoginErrors = value; }
        }

        /// <summary>
        /// UserName 属性
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        /// <summary>
        /// UserPass 属性
        /// </summary>
        public string UserPass
        {
            get { return userPass; }
            set { userPass = value; }
        }
    }
}
