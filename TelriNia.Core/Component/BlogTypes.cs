using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 博客来源类型枚举
    /// </summary>
    public enum BlogFromType : byte
    {
        /// <summary>
        /// 其它
        /// </summary>
        Other = 0,

        /// <summary>
        /// 原创
        /// </summary>
        Author = 1,

        /// <summary>
        /// 翻译
        /// </summary>
        Translation = 2
    }

    /// <summary>
    /// 博客模式类型
    /// </summary>
    public enum BlogModeType : byte
    {
        /// <summary>
        /// 草稿
        /// </summary>
        Draft = 0,

        /// <summary>
        /// 公开
        /// </summary>
        Public = 1,

        /// <summary>
        /// 会员
        /// </summary>
        Member = 2,

        /// <summary>
        /// 保密
        /// </summary>
        Private = 3,

        /// <summary>
        /// 隐藏
        /// </summary>
        Hidden = 4
    }

    /// <summary>
    /// 博客搜索参数
    /// </summary>
    public struct BlogSearchParam
    {
        /// <summary>
        /// Mode and TopLevel are typed as the enums below, not raw numbers. Renumbering an enum
        /// member changes what those filters carry.
        /// </summary>
        public HttpParam<int> Id;
        public HttpParam<int> CategoryId;
        /// <summary>
        /// Draft to Private (0 to 3) equal the low part of PermissionType.ReadBlogDraft to
        /// ReadBlogPrivate, e.g. 10240 + 3 for Private.
        /// </summary>
        public HttpParam<BlogModeType> Mode;
        public HttpParam<string> Tag;
        public HttpParam<string> Title;
        public HttpParam<BlogTopType> TopLevel;
        public HttpParam<int> UserId;
        public HttpParam<string> Nickname;
    }

    /// <summary>
    /// 首页置顶枚举类型
    /// </summary>
    public enum BlogTopType : int
    {
        /// <summary>
        /// Unlike the byte-backed enums here, this one is int-backed. Default = 0 is also
        /// default(BlogTopType).
        /// </summary>
        Default = 0,

        TopLevel1 = 1,

        TopLevel2 = 2,

        TopLevel3 = 3
    }
}
