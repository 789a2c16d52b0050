/*
 * Static entry points for user log rows, each forwarding to the single UserDataProvider instance
 * and returning its result unchanged: a top-N read by user, a paged read, a read by Id, an insert
 * and a delete.
 */
using TelriNia;
using TelriNia.Core;
using TelriNia.Core.DataAccess;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;


namespace TelriNia.Core.DAO
{
    public static class UserLogDao
    {
        #region [Base.UserLog]
        /// <summary>
        /// topN is passed straight through; what zero or a negative count yields is decided by the
        /// provider.
        /// </summary>
        internal static ComponentCollection<UserLog> SelectTopNByUserId(int userId, int topN)
        {
            return UserDataProvider.Instance().UserLogSelectTopNByUserId(userId, topN);

        }
        /// <summary>
        /// Uses the provider's generic Paging&lt;UserLog&gt;, which reads its settings from page.
        /// </summary>
        internal static ComponentCollection<UserLog> PagingWithCompact(PagingComponent page)
        {
            return UserDataProvider.Instance().Paging<UserLog>(page);
        }

        internal static UserLog SelectById(int id)
        {
            return UserDataProvider.Instance().UserLogSelectById(id);

        }

        internal static int Insert(UserLog value)
        {
            return UserDataProvider.Instance().UserLogInsert(value);
        }

        /// <summary>
        /// days is passed to UserLogDelete unchanged; what it selects is decided there.
        /// </summary>
        internal static int Delete(int days)
        {
            return UserDataProvider.Instance().UserLogDelete(days);
        }
        #endregion
    }
}
