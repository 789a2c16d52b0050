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
    /// Static pass-through to UserDataProvider. Each call uses that provider's shared instance.
    /// </summary>
    public static class UserGroupDao
    {
        /// <summary>
        /// 【自动生成】按主键查询 UserGroup 记录集 
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static UserGroup SelectById(int id)
        {
            return UserDataProvider.Instance().UserGroupSelectById(id);
        }

        /// <summary>
        /// 【自动生成】插入 UserGroup 记录集 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int Insert(UserGroup value)
        {
            return UserDataProvider.Instance().UserGroupInsert(value);
        }

        /// <summary>
        /// 【自动生成】按主键修改 UserGroup 记录集
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        internal static int UpdateById(UserGroup value)
        {
            return UserDataProvider.Instance().UserGroupUpdateById(value);
        }

        /// <summary>
        /// 【自动生成】按主键删除 UserGroup 记录集
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal static int DeleteById(int id)
        {
            return UserDataProvider.Instance().UserGroupDeleteById(id);
        }

        /// <summary>
        /// 查询所有记录
        /// </summary>
        /// <returns></returns>
        internal static ComponentCollection<UserGroup> SelectAll()
        {
            // Returns the collection unchanged from the provider.
            return UserDataProvider.Instance().UserGroupSelectAll();
        }
    }
}
