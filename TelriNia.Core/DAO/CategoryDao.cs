/*
 * Gives the rest of the assembly a static entry point for category reads and writes. Each method
 * passes its arguments to the shared SystemDataProvider instance and returns that call's result
 * unchanged, with no checks, caching or transaction added here.
 */
using System.Data.OleDb;

using TelriNia.Core;
using TelriNia.Core.DAO;
using TelriNia.Core.DataAccess;
using TelriNia.Core.Component;

using TelriNia.Framework  ;
using TelriNia.Framework.Component ;

namespace TelriNia.Core.DAO
{
    public static class CategoryDao
    {
        //Paging
        internal static ComponentCollection<Category> PagingWithCompact(PagingComponent page)
        { 
          return SystemDataProvider.Instance().Paging<Category>(page);
        }

        /// <summary>
        /// All four arguments go straight to the provider, which decides what seed, rootId and
        /// depth mean.
        /// </summary>
        internal static int UpdateCountById(int id, int seed, int rootId, int depth)
        {
            return SystemDataProvider.Instance().CategoryUpdateCountById(id, seed, rootId, depth);
        }


        internal static ComponentCollection<Category> SelectAll()
        {
         
            return SystemDataProvider.Instance().CategorySelectAll();

        }


        internal static ComponentCollection<Category> SelectByChannelId(int channelId)
        {
            return SystemDataProvider.Instance().CategorySelectByChannelId(channelId);
        }



        internal static Category SelectById(int id)
        {
            return SystemDataProvider.Instance().CategorySelectById(id);
        }



        internal static int Insert(Category value)
        {
            return SystemDataProvider.Instance().CategoryInsert(value);
        }

        internal static int UpdateById(Category value)
        {
            return SystemDataProvider.Instance().CategoryUpdateById(value);
        }

        /// <summary>
        /// Deletion also goes through the provider, so whether related rows are touched depends on
        /// CategoryDeleteById, not on this class.
        /// </summary>
        internal static int DeleteById(int id)
        {
            return SystemDataProvider.Instance().CategoryDeleteById(id);
        }



    }
}
