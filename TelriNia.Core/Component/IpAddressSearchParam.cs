/*
 * Filters for an IP location search by city, country and two decimal-typed values Ip1 and Ip2;
 * each field defaults to null.
 */
using System.Data.Common;
using System.Data.OleDb;
using TelriNia.Framework;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Component
{
    /// <summary>
    /// IP城市列表搜索
    /// </summary>
    public struct IpAddressSearchParam
    {
        public HttpParam<string> City;

        public HttpParam<string> Country;

        public HttpParam<decimal> Ip1;
        public HttpParam<decimal> Ip2;
    }
}
