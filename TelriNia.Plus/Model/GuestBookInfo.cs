using System;
using TelriNia.Framework.Component;

namespace TelriNia.Plus.Model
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
    public abstract class GuestBookInfo : DataComponentBase
    {
        /// <summary>
        /// 构造类实例。
        /// </summary>
        protected GuestBookInfo()
            : base()
        {
        }

        /// <summary>
        /// 获取或设置 Content 字段。
        /// 此字段为:留言内容  。
        /// </summary>
        public String Content
        {
            get { return content; }
            set { content = value; }
        }
        /// <summary>
        /// 获取或设置 CreateDate 字段。
        /// 此字段为:留言日期  。
        /// </summary>
        public DateTime CreateDate
        {
            // An unset value stays DateTime.MinValue, and that is the value written to the
            // database.
            get { return createDate; }
            set { createDate = value; }
        }
        /// <summary>
        /// 获取或设置 Email 字段。
        /// 此字段为:Email  。
        /// </summary>
        public String Email
        {
            get { return email; }
            set { email = value; }
        }
        /// <summary>
        /// 获取或设置 Id 字段。
        /// 此字段为:自动增加  。
        /// </summary>
        public Int32 Id
        {
            // Id 0 marks a message that is not yet stored. GuestBookBiz.Save inserts when Id is 0
            // and updates by Id otherwise.
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// 获取或设置 Ip 字段。
        /// 此字段为:留言来源  。
        /// </summary>
        public String Ip
        {
            get { return ip; }
            set { ip = value; }
        }
        /// <summary>
        /// 获取或设置 NickName 字段。
        /// 此字段为:留言人  。
        /// </summary>
        public String NickName
        {
            get { return nickName; }
            set { nickName = value; }
        }
        /// <summary>
        /// 获取或设置 Status 字段。
        /// 此字段为:状态  枚举类型见 GbookStatusType 。
        /// </summary>
        public Byte Status
        {
            // The base stores the status as a raw byte. GuestBook hides this property with its own
            // GbookStatusType field, so a value set through a GuestBookInfo reference lands in
            // this field, not in the one GuestBook.Parse fills.
            get { return status; }
            set { status = value; }
        }
        /// <summary>
        /// 获取或设置 ThreadId 字段。
        /// 此字段为:版本ID  。
        /// </summary>
        public Int32 ThreadId
        {
            get { return threadId; }
            set { threadId = value; }
        }
        /// <summary>
        /// 获取或设置 Title 字段。
        /// 此字段为:标题  。
        /// </summary>
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        /// <summary>
        /// 获取或设置 UserId 字段。
        /// 此字段为:会员ID  。
        /// </summary>
        public Int32 UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <exclude/>
        protected String content;
        /// <exclude/>
        protected DateTime createDate;
        /// <exclude/>
        protected String email;
        /// <exclude/>
        protected Int32 id;
        /// <exclude/>
        protected String ip;
        /// <exclude/>
        protected String nickName;
        /// <exclude/>
        protected Byte status;
        /// <exclude/>
        protected Int32 threadId;
        /// <exclude/>
        protected String title;
        /// <exclude/>
        protected Int32 userId;
    }
}
