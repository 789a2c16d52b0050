using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
namespace TelriNia.Core.DAO
{
    /// <summary>
    /// Thin static pass-through to the tools data provider; it adds no validation or caching.
    /// </summary>
    public static class IpAddressDao
    {
        #region Methods

        internal static IpAddress SelectById(int id)
        {
            var result = ToolsDataProvider.Instance().IpAddressSelectById(id);
            return result;
        }

        /// <summary>
        /// Insert, UpdateById and DeleteById each return the provider's int result unchanged.
        /// </summary>
        internal static int Insert(IpAddress value)
        {
            var result = ToolsDataProvider.Instance().IpAddressInsert(value);
            return result;
        }

        internal static int UpdateById(IpAddress value)
        {
            var result = ToolsDataProvider.Instance().IpAddressUpdateById(value);
            return result;
        }

        internal static int DeleteById(int id)
        {
            var result = ToolsDataProvider.Instance().IpAddressDeleteById(id);
            return result;
        }
        #endregion
    }
}
