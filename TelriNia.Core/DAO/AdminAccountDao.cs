/*
 * Forwards admin account paging, lookups, inserts, updates and deletes to the object returned by
 * UserDataProvider.Instance(), with no logic of its own. All members are internal, so only this
 * assembly can call them. The Int32 results from the provider are returned unchanged.
 */
using System;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Framework.Component;

namespace TelriNia.Core.DAO
{
    public static class AdminAccountDao
    {
        #region 方法 PagingWithCompact(...) 返回指定分页的SQL数据库实现

        /// <summary>
        /// 返回指定分页的SQL数据库实现
        /// </summary>
        internal static ComponentCollection<AdminAccount> PagingWithCompact(PagingComponent page)
        {
            // The condition and parameters travel inside page; Paging is called with AdminAccount
            // as its type argument.
            return UserDataProvider.Instance().Paging<AdminAccount>(page);
        }

        #endregion
        #region 方法 SelectByUserName AdminAccount 返回SelectByUserName AdminAccount

        /// <summary>
        /// 返回SelectByUserName AdminAccount
        /// </summary>
        /// <returns>返回SelectByUserName AdminAccount</returns>        
        internal static AdminAccount SelectByUserName(String userName)
        {
            // Lookup by user name, the one key here other than Id.
            return UserDataProvider.Instance().AdminAccountSelectByUserName(userName);
        }

        #endregion

        #region 方法 SelectById AdminAccount 返回SelectById AdminAccount

        /// <summary>
        /// 返回SelectById AdminAccount
        /// </summary>
        /// <returns>返回SelectById AdminAccount</returns>        
        internal static AdminAccount SelectById(Int32 id)
        {
            return UserDataProvider.Instance().AdminAccountSelectById(id);
        }

        #endregion
        #region 方法 Insert AdminAccount 返回Insert AdminAccount

        /// <summary>
        /// 返回Insert AdminAccount
        /// </summary>
        /// <returns>返回Insert AdminAccount</returns>        
        internal static Int32 Insert(AdminAccount value)
        {
            // Returns the provider's Int32 result as is.
            return UserDataProvider.Instance().AdminAccountInsert(value);
        }

        #endregion
        #region 方法 UpdateById AdminAccount 返回UpdateById AdminAccount

        /// <summary>
        /// 返回UpdateById AdminAccount
        /// </summary>
        /// <returns>返回UpdateById AdminAccount</returns>        
        internal static Int32 UpdateById(AdminAccount value)
        {
            return UserDataProvider.Instance().AdminAccountUpdateById(value);
        }

        #endregion
        #region 方法 DeleteById AdminAccount 返回DeleteById AdminAccount

        /// <summary>
        /// 返回DeleteById AdminAccount
        /// </summary>
        /// <returns>返回DeleteById AdminAccount</returns>        
        internal static Int32 DeleteById(Int32 id)
        {
            return UserDataProvider.Instance().AdminAccountDeleteById(id);
        }

        #endregion
    }
}
