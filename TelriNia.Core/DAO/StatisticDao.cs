/*
 * Passes Statistic lookups by build version and updates by Id straight to the SystemDataProvider
 * instance, returning its results unchanged.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;

namespace TelriNia.Core.DAO
{
    public static class StatisticDao
    {
        internal static Statistic SelectByBuildVersion(int buildVersion)
        {
            return SystemDataProvider.Instance().StatisticSelectByBuildVersion(buildVersion);
        }

        internal static int UpdateById(Statistic value)
        {
            return SystemDataProvider.Instance().StatisticUpdateById(value);
        }
    }
}
