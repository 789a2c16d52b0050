/*
 * Search filters for system settings records: Id, BuildVersion, UpdateDate and two config text
 * fields. Each filter stays null until set.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// 系统设置搜索参数
    /// </summary>
    public struct SettingSearchParam
    {
        public HttpParam<int> BuildVersion;
        public HttpParam<string> DefaultWebConfig;
        public HttpParam<int> Id;
        public HttpParam<DateTime> UpdateDate;
        public HttpParam<string> WebConfig;
    }
}
