/*
 * An abstract holder for administrator account data. Each public property reads and writes a
 * protected field of the same name. The subclass AdminAccount fills these fields directly in its
 * Parse method. None of the setters check their values, so the strings can be null and the numbers
 * can be any value.
 */
using System;
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    public abstract class AdminAccountInfo : DataComponentBase
    {
        #region Public Property

        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }

        public string CreateUser
        {
            get
            {
                return createUser;
            }
            set
            {
                createUser = value;
            }
        }

        public int TodayLoginErrors
        {
            get
            {
                return todayLoginErrors;
            }
            set
            {
                todayLoginErrors = value;
            }
        }

        /// <summary>
        /// Authentication uses GroupId to find the group and its role, and to fall back to the
        /// parent group's role when needed.
        /// </summary>
        public int GroupId
        {
            get
            {
                return groupId;
            }
            set
            {
                groupId = value;
            }
        }

        /// <summary>
        /// Authentication treats an AdminAccount whose Id is below 1 as not signed in.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string LastIp
        {
            get
            {
                return lastIp;
            }
            set
            {
                lastIp = value;
            }
        }

        public DateTime LastLoginDate
        {
            get
            {
                return lastLoginDate;
            }
            set
            {
                lastLoginDate = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Holds whatever Parse read from the UserPass column. AdminAccount.WriteXml does not write
        /// this value.
        /// </summary>
        public string UserPass
        {
            get
            {
                return userPass;
            }
            set
            {
                userPass = value;
            }
        }
        #endregion

        #region Protected Field

        /// <summary>
        /// The fields are protected so that subclasses can assign them in Parse without going
        /// through the property setters.
        /// </summary>
        protected DateTime createDate;
        protected string createUser;
        protected int todayLoginErrors;
        protected int groupId;
        protected int id;
        protected string lastIp;
        protected DateTime lastLoginDate;
        protected string userName;
        protected string userPass;
        #endregion
    }
}
