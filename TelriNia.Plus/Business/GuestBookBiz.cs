/*
 * Business layer for guest book records: loading by id, saving and deleting, each going through
 * GuestBookDao, which forwards to the shared PlusDataProvider instance. Load builds on LoadUnsafe
 * and adds a not-found report, and Save picks insert or update from the Id value.
 */
using System;
using TelriNia.Core;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Plus.Component;
using TelriNia.Plus.DAO;

namespace TelriNia.Plus.Business
{
    /// <summary>
    /// 简易留言表业务逻辑系统类
    /// </summary>
    public static class GuestBookBiz
    {
        /// <summary>
        /// 加载更改对象。
        /// </summary>
        public static void Change(GuestBook guestbook)
        {
            HttpParamHelper httpParams = ServerContext.Current.Params;
            string content = httpParams.Form["Content"].ToString();
            DateTime createdate = httpParams.Form["CreateDate"].ToDateTime();
            string email = httpParams.Form["Email"].ToString();
            int id = httpParams.Form["Id"].ToInt32();
            string ip = httpParams.Form["Ip"].ToString();
            string nickname = httpParams.Form["NickName"].ToString();
            byte status = httpParams.Form["Status"].ToByte();
            int threadid = httpParams.Form["ThreadId"].ToInt32();
            string title = httpParams.Form["Title"].ToString();
            int userid = httpParams.Form["UserId"].ToInt32();
        }

        /// <summary>
        /// 加载简易留言表项目对象实例，失败抛出异常。
        /// </summary>
        /// <param name="id">主键</param>
        public static GuestBook Load(int id)
        {
            // LoadUnsafe returns null both for ids below 1 and for ids with no row, so both cases
            // reach EXM.Throw with ErrorType.ContentNotFound.
            GuestBook guestBook = LoadUnsafe(id);
            if (guestBook == null)
            {
                //找不到编号为 {0} 的简易留言表记录。
                EXM.Throw(ErrorType.ContentNotFound, true);
            }
            return guestBook;
        }

        /// <summary>
        /// 加载简易留言表项目对象实例，失败返回null。
        /// </summary>
        /// <param name="id">主键</param>
        public static GuestBook LoadUnsafe(int id)
        {
            // Ids below 1, such as 0 or -3, return null without touching the database.
            if (id < 1)
            {
                return null;
            }
            return GuestBookDao.SelectById(id);
        }

        /// <summary>
        /// 保存数据对象。
        /// </summary>
        /// <param name="guestBook">数据对象</param>
        public static void Save(GuestBook guestBook)
        {
            if (guestBook == null)
            {
                return;
            }
            // Id 0 marks an object not yet stored, so it is inserted and the database assigns its
            // Id. Any other value, negative ones included, goes to UpdateById; for example, Id 7
            // updates the row whose Id is 7.
            if (guestBook.Id == 0)
            {
                GuestBookDao.Insert(guestBook);
                return;
            }
            GuestBookDao.UpdateById(guestBook);
        }

        /// <summary>
        /// 删除数据对象。
        /// </summary>
        /// <param name="guestBook">数据对象</param>
        public static void Delete(GuestBook guestBook)
        {
            if (guestBook == null)
            {
                return;
            }
            // Only the Id is used, and the other fields play no part in the delete.
            GuestBookDao.DeleteById(guestBook.Id);
        }
    }
}
