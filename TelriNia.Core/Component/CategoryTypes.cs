/*
 * Defines category search filters and the byte-based category state enum. State is typed as
 * CategoryStateType and Model reuses ChannelModelType, so both filters hold enum values rather
 * than raw numbers.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 类别搜索参数组件
    /// </summary>
    public struct CategorySearchParam
    {
        public HttpParam<int> ChannelId;

        public HttpParam<int> Id;
        public HttpParam<string> Name;

        public HttpParam<string> Title;

        public HttpParam<ChannelModelType> Model;

        public HttpParam<CategoryStateType> State;
    }

    /// <summary>
    /// 转类别类型枚举
    /// </summary>
    public enum CategoryStateType : byte
    {
        Hidden = 0,

        Normal = 1,

        Close = 2
    }
}
