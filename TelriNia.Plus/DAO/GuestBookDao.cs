/*
 * Thin internal gateway where each method forwards its argument to the matching GuestBook method
 * of the PlusDataProvider singleton and returns that result unchanged.
 */
using TelriNia.Framework;
using TelriNia.Plus.Component;
using TelriNia.Plus.DataAccess;

namespace TelriNia.Plus.DAO
{
    /// <summary>
    /// 简易留言表数据访问类。
    /// </summary>
    public static class GuestBookDao
    {
        internal static GuestBook SelectById(int id)
        {
            return PlusDataProvider.Instance().GuestBookSelectById(id);
        }

        /// <summary>
        /// Returns whatever GuestBookInsert gets from ExecuteNonQuery, not the new Id.
        /// </summary>
        internal static int Insert(GuestBook value)
        {
            return PlusDataProvider.Instance().GuestBookInsert(value);
        }

        internal static int UpdateById(GuestBook value)
        {
            return PlusDataProvider.Instance().GuestBookUpdateById(value);
        }

        internal static int DeleteById(int id)
        {
            return PlusDataProvider.Instance().GuestBookDeleteById(id);
        }
    }
}
