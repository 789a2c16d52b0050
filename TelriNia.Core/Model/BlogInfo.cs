/*
 * Holds one blog entry's columns as protected fields behind public get/set properties. Derived
 * blog components fill this state, and BlogDataProvider reads and writes it. The fields are
 * protected so a derived class can assign them directly while parsing a row. The properties add no
 * checks or conversions.
 */
using System;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    /// <summary>
    /// 自动生成【系统_Blog】：系统微频道表
    /// </summary>
    public abstract class BlogInfo : DataComponentBase
    {
        // -------------------------------------
        // 导出字段
        // -------------------------------------
        protected int categoryId;
        /// <summary>
        /// This is a stored copy of the comment count. BlogUpdateCommentsById recomputes it from
        /// the Comment table, so it can lag behind until that runs.
        /// </summary>
        protected int comments;
        protected string content;
        /// <summary>
        /// BlogInsert ignores this and writes the server time, while BlogUpdateById writes it back
        /// as held here.
        /// </summary>
        protected System.DateTime createDate;
        /// <summary>
        /// Read and written only through the From property, which the SQL binds to the [From]
        /// column.
        /// </summary>
        protected byte fromType;
        protected string fromUrl;
        /// <summary>
        /// BlogUpdateHitsById increments this in the database, and BlogSelectHotRankTopN orders by
        /// it.
        /// </summary>
        protected int hits;
        protected int id;
        protected bool isComment;
        /// <summary>
        /// Set to the database's now() whenever BlogUpdateHitsById runs.
        /// </summary>
        protected System.DateTime lastLook;
        /// <summary>
        /// The public-only queries compare this against BlogModeType.Public. Insert and update bind
        /// it as TinyInt.
        /// </summary>
        protected byte mode;
        protected string modify;
        protected string mood;
        protected string summary;
        /// <summary>
        /// Holds comma-separated tag names. BlogRelationalSelect splits them on ',' and keeps the
        /// spaces and empty entries.
        /// </summary>
        protected string tags;
        protected string title;
        protected int topLevel;
        protected int userId;
        protected string nickname;
        protected string weather;

        // -------------------------------------
        // 属性
        // -------------------------------------
        /// <summary>
        /// 【自动生成】分类ID：本记录所属栏目的ID值,0表示首页
        /// </summary>
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        /// <summary>
        /// 【自动生成】评论条数：记录本次更新时累计的评论总数目
        /// </summary>
        public int Comments
        {
            get { return comments; }
            set { comments = value; }
        }

        /// <summary>
        /// 【自动生成】主要内容：本次所发布消息的主要内容
        /// </summary>
        public string Content
        {
            // Content and Summary are blanked to empty strings on the entries that
            // BlogRelationalSelect returns.
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 【自动生成】发布时间：本次发布消息的服务器时间
        /// </summary>
        public System.DateTime CreateDate
        {
            get { return createDate; }
            set { createDate = value; }
        }

        /// <summary>
        /// 【自动生成】来源类型：来源于JavaScript_Weblog_Trunk={0}，H7_BBS={1},ASP.NETWeblogs
        /// </summary>
        public byte From
        {
            get { return fromType; }
            set { fromType = value; }
        }

        /// <summary>
        /// 【自动生成】来源网址：本记录抓取主要内容的来源地址
        /// </summary>
        public string FromUrl
        {
            get { return fromUrl; }
            set { fromUrl = value; }
        }

        /// <summary>
        /// 【自动生成】浏览次数：本记录被浏览的次数
        /// </summary>
        public int Hits
        {
            get { return hits; }
            set { hits = value; }
        }

        /// <summary>
        /// 【自动生成】主键标识：本记录的唯一性标识
        /// </summary>
        public int Id
        {
            // BlogInsert does not send Id, while BlogUpdateById and the related-entry query use it
            // to pick or exclude a row.
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 【自动生成】允许评论：是否允许读者参与评论{0=禁止，1=允许}
        /// </summary>
        public bool IsComment
        {
            get { return isComment; }
            set { isComment = value; }
        }

        /// <summary>
        /// 【自动生成】阅读时间：本记录被最近阅读的时间
        /// </summary>
        public System.DateTime LastLook
        {
            // A new instance holds DateTime.MinValue here, and BlogInsert sends LastLook as held.
            get { return lastLook; }
            set { lastLook = value; }
        }

        /// <summary>
        /// 【自动生成】发布模式：T=草稿,H=发布,P=推荐,R=隐藏
        /// </summary>
        public byte Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// 【自动生成】修改内容：记录本次更新时作了哪些修改
        /// </summary>
        public string Modify
        {
            get { return modify; }
            set { modify = value; }
        }

        /// <summary>
        /// 【自动生成】心情类型：可选值为tickle，sleepy，pissed，happy，lol，angry，grin，sad，ohmy，biggrin，tongue，cool，shocked，wink，cry，cheesy，none，huh
        /// </summary>
        public string Mood
        {
            get { return mood; }
            set { mood = value; }
        }

        /// <summary>
        /// 【自动生成】简短摘要：本次所发布消息的简短摘要
        /// </summary>
        public string Summary
        {
            get { return summary; }
            set { summary = value; }
        }

        /// <summary>
        /// 【自动生成】引用的TAG：本记录生成时所引用到的TAG{0->N}次
        /// </summary>
        public string Tags
        {
            get { return tags; }
            set { tags = value; }
        }

        /// <summary>
        /// 【自动生成】消息主题：本次所发布消息的主题内容
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 【自动生成】置顶优先级：本生成的记录置顶显示的优先级别
        /// </summary>
        public int TopLevel
        {
            get { return topLevel; }
            // BlogInsert and BlogUpdateById bind this as Integer, and none of the queries in
            // BlogDataProvider order by it.
            set { topLevel = value; }
        }

        /// <summary>
        /// 【自动生成】所有者ID：Blog 表中的记录所属用户的ID值
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }



        /// <summary>
        /// 【自动生成】发布用户名
        /// </summary>
        public string Nickname
        {
            get { return nickname; }
            set { nickname = value; }
        }

        /// <summary>
        /// 【自动生成】当前发布时的天气
        /// </summary>
        public string Weather
        {
            get { return weather; }
            set { weather = value; }
        }

        // -------------------------------------
        // 方法
        // -------------------------------------

        /// <summary>
        /// 【自动生成】系统微频道表构造函数
        /// </summary>
        protected BlogInfo()
        {
        }
    }
}
