/*
 * Holds one comment's columns as protected fields with read-write properties, so a subclass such
 * as Comment can fill the fields directly in its own Parse and write them out in WriteXml.
 */
using System;
using System.Security.Cryptography;

using TelriNia.Core.Component;

namespace TelriNia.Core.Model
{
    public abstract class CommentInfo : Framework.Component.DataComponentBase
    {
        protected int blogId;
        protected string content;
        protected DateTime createDate;
        protected int id;
        protected string iP;
        /// <summary>
        /// Stored as a raw byte; Comment hides the matching property with its own enum-typed Mode
        /// and a separate field, so this one stays at its default when Comment.Parse runs.
        /// </summary>
        protected byte mode;
        protected string nickName;
        protected int userId;


        public int BlogId
        {
            get {  return blogId;  }
            set { this.blogId = value; }
        }


        public String Content
        {
            get { return content; }
            set { this.content = value; }
        }



        public DateTime CreateDate
        {
            get { return createDate; }
            set { this.createDate = value; }
        }
        
        
        
        public int Id
        {
            get { return id; }
            set { this.id = value; }
        }


        public String IP
        {
            get { return iP; }
            set { this.iP = value; }
        }


        public byte Mode
        {
            get { return mode; }
            set { this.mode = value; }
        }


        public String NickName
        {
            get { return nickName; }
            set { this.nickName = value; }
        }


        public int UserId
        {
            get { return userId; }
            set { this.userId = value; }
        }
    }
}
