/*
 * Holds one user log entry's columns as protected fields with read-write properties;
 * UserDataProvider reads these properties to bind the parameters of its insert and update.
 */
using System;

namespace TelriNia.Core.Model
{
    public abstract class UserLogInfo : Framework.Component.DataComponentBase
    {
        protected DateTime createDate;
 


        /// <summary>
        /// UserLogSelectTopNByUserId matches its user id argument against this column.
        /// </summary>
        protected int eventId;
        /// <summary>
        /// UserDataProvider.UserLogDelete keeps entries whose EventStyle is 1000 or more and
        /// deletes lower ones once they are old enough.
        /// </summary>
        protected int eventStyle;
        protected int id;
        protected string iP;
        protected string memo;
        protected Byte state;
        protected string userName;
        protected string userPass;

        public DateTime CreateDate
        {
            get { return createDate; }
            set { this.createDate = value; }
        }
        public int EventId
        {
            get { return eventId; }
            set { this.eventId = value; }
        }
        public int EventStyle
        {
            get { return eventStyle; }
            set { this.eventStyle = value; }
        }
        public int Id
        {
            get { return id; }
            set { this.id = value; }
        }
        public string IP
        {
            get { return iP; }
            set { this.iP = value; }
        }
        public string Memo
        {
            get { return memo; }
            set { this.memo = value; }
        }
        public Byte State
        {
            get { return state; }
            set { this.state = value; }
        }
        public string UserName
        {
            get { return userName; }
            set { this.userName = value; }
        }
        public string UserPass
        {
            get { return userPass; }
            set { this.userPass = value; }
        }

    }
}
