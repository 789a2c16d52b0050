/*
 * Filters for a custom page search; Mode is typed as PageModeStyle, so it takes the page mode
 * values 0 to 3.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 自定义页面组件
    /// </summary>
    public struct SitePageSearchParam
    {
        public HttpParam<int> Id;

        public HttpParam<PageModeStyle> Mode;
        public HttpParam<string> Name;

        public HttpParam<string> Title;
    }
}
