/*
 * Loads channels through ChannelDao and keeps a lazily filled static list in Current that lasts
 * until Clear. Change copies posted form fields onto a channel, writes it with UpdateById, then
 * clears that list so the next read of Current reloads it. Load reports ContentNotFound where
 * LoadUnsafe would return null.
 */
using System;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Business
{
	public static class ChannelBiz
	{
        #region 属性 成员 Current 当前频道缓存集合
        
	    /// <summary>
	    /// Null until the first read of Current, and again after each Clear.
	    /// </summary>
	    private static ComponentCollection<Channel> channels;

        /// <summary>
        /// 当前频道缓存集合
        /// </summary>
        public static ComponentCollection<Channel> Current
        {
            get
            {
                if (channels == null)
                {
                    channels = LoadAll();
                }

                return channels;
            }
        }
        
        #endregion

        #region 方法 成员 Clear() 清理系统缓存

        /// <summary>
        /// 清理系统缓存
        /// </summary>
        public static void Clear()
        {
            channels = null;
        }
        
        #endregion
		
        #region 方法 Change 更改频道信息
        
        /// <summary>
        /// 更改频道信息
        /// </summary>
        public static void Change(Channel channel)
        {
            // The form values are read without fallbacks, and all seven, Id included, overwrite
            // the channel. The posted Id therefore decides which row UpdateById writes.
            HttpParamHelper param = ServerContext.Current.Params;

            DateTime createDate = param.Form["CreateDate"].ToDateTime();
            string icon = param.Form["Icon"].ToString();
            int id = param.Form["Id"].ToInt32();
            string name = param.Form["Name"].ToString();
            byte status = param.Form["Status"].ToByte();
            string title = param.Form["Title"].ToString();
            string url = param.Form["Url"].ToString();

            channel.CreateDate = createDate;
            channel.Icon = icon;
            channel.Id = id;
            channel.Name = name;
            channel.Status = (ChannelStatusType) status;
            channel.Title = title;
            channel.Url = url;

            ChannelDao.UpdateById(channel);
            Clear();
		}
		
        #endregion

        #region 方法 加载 Load/LoadAll 返回指定"频道编号"的频道实体信息
        
        /// <summary>
        /// 返回指定"频道编号"的频道实体信息
        /// </summary>
        /// <param name="id">频道编号</param>
        public static Channel Load(int id)
        {
            Channel result = LoadUnsafe(id);

            if (result == null)
            {
                EXM.Throw(ErrorType.ContentNotFound, true);
            }

            return result;
        }

        /// <summary>
        /// 返回指定 ID 的频道
        /// </summary>
        /// <returns>返回指定 ID 的频道的实例</returns>
        public static Channel LoadUnsafe(int id)
        {
            // Ids below 1 return null without a database call.
            if (id < 1)
            {
                return null;
            }

            return ChannelDao.SelectById(id);
        }

        /// <summary>
        /// 加载全部频道集合
        /// </summary>
        public static ComponentCollection<Channel> LoadAll()
        {
            return ChannelDao.SelectAll();
        }

        #endregion
	}
}
