/*
 * Filter fields for a link search by Id, ChannelId, Name and Title; an unset filter stays null.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 友情链接搜索组件
    /// </summary>
    public struct LinkSearchParam
    {
        public HttpParam<int> Id;
        public HttpParam<int> ChannelId;
        public HttpParam<string> Name;
        public HttpParam<string> Title;
    }
}
