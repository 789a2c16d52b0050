using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;
using TelriNia.Core.Model;
using TelriNia.Framework.Component;


namespace TelriNia.Core.DAO
{
    /// <summary>
    /// Static pass-through to SystemDataProvider.
    /// </summary>
    public static class ChannelDao
    {
        /// <summary>
        /// 查询所有栏目 Channel
        /// </summary>
        /// <returns></returns>
        internal static ComponentCollection<Channel> SelectAll()
        {
            // Returns the collection unchanged from the provider.
            return SystemDataProvider.Instance().ChannelSelectAll();
        }

        /// <summary>
        /// 【自动生成】按主键查询 Channel 记录集 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static Channel SelectById(int id)
        {
            return SystemDataProvider.Instance().ChannelSelectById(id);
        }

        /// <summary>
        /// 【自动生成】插入 Channel 记录集 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int Insert(Channel value)
        {
            return SystemDataProvider.Instance().ChannelInsert(value);
        }

        /// <summary>
        /// 【自动生成】按主键修改 Channel 记录集
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int UpdateById(Channel value)
        {
            return SystemDataProvider.Instance().ChannelUpdateById(value);
        }

        /// <summary>
        /// 【自动生成】按主键删除 Channel 记录集
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static int DeleteById(int id)
        {
            return SystemDataProvider.Instance().ChannelDeleteById(id);
        }
    }
}
