/*
 * Forwards IpAddress select, insert, update and delete calls to ToolsDataProvider. Every method
 * gets the provider through Instance() on each call and returns its result unchanged.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
namespace TelriNia.Core.DAO
{
    public static class IpAddressDao
    {
        #region Methods

        internal static IpAddress SelectById(int id)
        {
            return ToolsDataProvider.Instance().IpAddressSelectById(id);
        }

        internal static int Insert(IpAddress value)
        {
            return ToolsDataProvider.Instance().IpAddressInsert(value);
        }

        internal static int UpdateById(IpAddress value)
        {
            return ToolsDataProvider.Instance().IpAddressUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return ToolsDataProvider.Instance().IpAddressDeleteById(id);
        }
        #endregion
    }
}
