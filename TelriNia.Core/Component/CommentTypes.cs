/*
 * Holds the comment mode enum and the filter struct that MadePaging fills. SelectPaging casts Mode
 * to byte for a TinyInt parameter, so values must stay within 0 to 255.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 评论模式枚举类型
    /// </summary>
    public enum CommentModeType : byte
    {
        Default = 0,

        OnlyAuthor = 1,

        OnlyAdministrator = 2
    }

    /// <summary>
    /// 评论搜索游览参数组件
    /// </summary>
    public struct CommentSearchParam
    {
        public HttpParam<int> BlogId;

        public HttpParam<int> Id;

        public HttpParam<CommentModeType> Mode;

        public HttpParam<string> NickName;

        public HttpParam<int> UserId;
    }
}
