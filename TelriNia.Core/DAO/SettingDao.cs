/*
 * Static entry points for Setting rows: each forwards to the single SystemDataProvider instance
 * and returns its result unchanged, and CloseDataConn closes the blog, user and system providers
 * in turn.
 */
using TelriNia.Core;
using TelriNia.Core.DataAccess;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;

namespace TelriNia.Core.DAO
{
    public static class SettingDao
    {
        #region[DataConn]
        /// <summary>
        /// If one Close call throws, the providers after it in this sequence are not closed.
        /// </summary>
        internal static void CloseDataConn()
        {
            BlogDataProvider.Instance().Close();
            UserDataProvider.Instance().Close();
            SystemDataProvider.Instance().Close();
        }
        #endregion
        #region [Base.Setting]
        internal static Setting SelectByBuildVersion(int buildVesion)
        {
            return SystemDataProvider.Instance().SettingSelectByBuildVersion(buildVesion);
        }

        internal static Setting SelectById(int id)
        {
            return SystemDataProvider.Instance().SettingSelectById(id);
        }

        internal static int Insert(Setting value)
        {
            return SystemDataProvider.Instance().SettingInsert(value);
        }

        internal static int UpdateById(Setting value)
        {
            return SystemDataProvider.Instance().SettingUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return SystemDataProvider.Instance().SettingDeleteById(id);
        }
        #endregion

       
    }
}
