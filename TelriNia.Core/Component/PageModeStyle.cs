/*
 * Byte-based custom page modes 0 to 3; Close is 0, so it is the default value.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自定义页面管理模式组件
    /// </summary>
    public enum PageModeStyle : byte
    {
        Close = 0,

        Auto = 1,

        Manual = 2,

        Link = 3
    }
}
