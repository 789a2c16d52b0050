/*
 * A single Name filter for tag searches, which is null when not set.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 标签组件
    /// </summary>
    public struct TagSearchParam
    {
        public HttpParam<string> Name;
    }
}
