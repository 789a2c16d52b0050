/*
 * Forwards each UserAccount count, page, lookup, insert, update and delete to UserDataProvider,
 * calling Instance() on every call and returning the provider's result unchanged.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Framework.Component;

namespace TelriNia.Core.DAO
{
    public static class UserAccountDao
    {
        internal static int Sum()
        {
            return UserDataProvider.Instance().UserAccountSum();
        }

        /// <summary>
        /// The page argument supplies the paging bounds; the provider's generic Paging fills a
        /// ComponentCollection of UserAccount.
        /// </summary>
        internal static ComponentCollection<UserAccount> PagingWithCompact(PagingComponent page)
        {
            return UserDataProvider.Instance().Paging<UserAccount>(page);
        }

        /// <summary>
        /// Lookups by user name, nickname, email and id return whatever the provider yields when
        /// nothing matches.
        /// </summary>
        internal static UserAccount SelectByUserName(string userName)
        {
            return UserDataProvider.Instance().UserAccountSelectByUserName(userName);
        }

        internal static UserAccount SelectByNickname(string nickname)
        {
            return UserDataProvider.Instance().UserAccountSelectByNickname(nickname);
        }

        internal static UserAccount SelectByEmail(string email)
        {
            return UserDataProvider.Instance().UserAccountSelectByEmail(email);
        }

        internal static UserAccount SelectById(int id)
        {
            return UserDataProvider.Instance().UserAccountSelectById(id);
        }

        /// <summary>
        /// Insert, UpdateById and DeleteById pass back the provider's int result, whose meaning the
        /// provider sets.
        /// </summary>
        internal static int Insert(UserAccount value)
        {
            return UserDataProvider.Instance().UserAccountInsert(value);
        }

        internal static int UpdateById(UserAccount value)
        {
            return UserDataProvider.Instance().UserAccountUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return UserDataProvider.Instance().UserAccountDeleteById(id);
        }
    }
}
