using System;
using TelriNia.Framework.Component;

namespace TelriNia.Plus.Component
{
    /// <summary>
    /// 简易留言表状态类型枚举。
    /// </summary>
    public enum GbookStatusType
    {
        /// <summary>
        /// 正常
        /// </summary>
        Default = 0,
        /// <summary>
        /// 公开的
        /// </summary>
        Public = 1,
        /// <summary>
        /// 会员的
        /// </summary>
        Member = 2,
        /// <summary>
        /// 锁定的
        /// </summary>
        Locked = 3
    }

    /// <summary>
    /// 简易留言表 检索参数结构。
    /// </summary>
    public struct GuestBookSearchParam
    {
        /// <summary>
        /// Each field holds one optional search condition taken from the request.
        /// </summary>
        public HttpParam<DateTime> CreateDate;

        public HttpParam<string> Email;

        public HttpParam<int> Id;

        public HttpParam<string> NickName;

        public HttpParam<GbookStatusType> Status;

        public HttpParam<int> ThreadId;

        public HttpParam<string> Title;

        public HttpParam<int> UserId;
    }
}
