using TelriNia.Framework.Component;
using TelriNia.Core.Component;
using TelriNia.Core.DataAccess;

namespace TelriNia.Core.DAO
{
    /// <summary>
    /// Pass-through to BlogDataProvider.Instance(). It adds no checks of its own, so argument
    /// checks belong to callers such as TagBiz.
    /// </summary>
    public static class TagDao
    {
        #region Select (+)
        
		/// <summary>
		/// 执行 Select * from [Tag] 语句
		/// </summary>
		internal static ComponentCollection<Tag> SelectAll()
		{ 
		    return BlogDataProvider.Instance().TagSelectAll();
		}
		
		///<summary>
		/// 执行 Select * from [Tag] where [Name] = Name 语句
		///</summary>	
		internal static Tag SelectByName(string name)
		{
		    // TagBiz treats a null result as "no such tag" and then inserts a new one.
		    return BlogDataProvider.Instance().TagSelectByName(name);
		}
		
		///<summary>
		/// 执行 Select * from [Tag] where [Id] = Id 语句
		///</summary>	
		internal static Tag SelectById(int id)
		{
		    return BlogDataProvider.Instance().TagSelectById(id);
		}
        #endregion

        #region Insert (+)
        
		/// <summary>
		/// 执行 Insert [Tag] 语句
		/// </summary>
		/// <param name="value">Tag 组件实体</param>
		/// <returns>返回影响行数</returns>
		internal static int Insert(Tag value)
		{
		    return BlogDataProvider.Instance().TagInsert(value);
		}
        #endregion

        #region Update (+)
        
		/// <summary>
		/// 执行 Update [Tag] 语句
		/// </summary>
		/// <param name="value">Tag 组件实体</param>
		/// <returns>返回影响行数</returns>
		internal static int UpdateById(Tag value)
		{
		    return BlogDataProvider.Instance().TagUpdateById(value);
		}
        #endregion

        #region Delete (+)

		/// <summary>
		/// 执行 Delete from [Tag] where [Id] = @Id 语句
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>返回影响行数</returns>
		internal static int DeleteById(int id)
		{
		    return BlogDataProvider.Instance().TagDeleteById(id);
		}
        #endregion
    }
}
