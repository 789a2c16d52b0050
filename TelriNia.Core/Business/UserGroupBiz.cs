/*
 * Manages user groups through UserGroupDao and keeps a lazily filled static list in Current.
 * Change reads posted values onto a group before the caller saves it. Groups whose stored
 * Dedication is -1 keep their ParentId, Name and Dedication; any other group must name an existing
 * parent and takes that parent's Name. Save and Delete clear the cached list, so the next read of
 * Current or GetById reloads it. Delete refuses groups with Dedication -1.
 */
using TelriNia.Core.Component;
using TelriNia.Core.DAO;
using TelriNia.Framework.Component;

namespace TelriNia.Core.Business
{
	/// <summary>
	/// 管理员用户组的业务逻辑层类
	/// </summary>
	/// <remarks>
	/// 用户组的Set操作只能用于未提交Web响应的页面。
	/// 因为HttpParamHelper对象已经自动验证了用户提交的Form和QueryString的数据类型有效性。
	/// 并且设置了HttpParam<T>的失败返回值,所以在使用用户组的Set方法之前,不用判断用户提交的值是否为null，因为HttpParamHelper会在无效的参数中,返回预先设定的失败返回值。
	/// </remarks>
	public static class UserGroupBiz
	{
		#region 属性 成员 Current 缓存中用户组集合
		
		// 缓存中用户组集合
		private static ComponentCollection<UserGroup> userGroups;

		/// <summary>
		/// 缓存中的用户组集合
		/// </summary>
		public static ComponentCollection<UserGroup> Current
		{
			get
			{
				// The field is read once into a local, so the value checked for null is the one
				// returned, even if Clear runs in between.
				ComponentCollection<UserGroup> groups = userGroups;
				if (groups == null)
                {
					userGroups = groups = LoadAll();
				}

				return groups;
			}
		}

		#endregion

		#region 方法 Clear 清理缓存

		/// <summary>
		/// 清理当前用户组缓存
		/// </summary>
		public static void Clear()
		{
			userGroups = null;

		}
		
		#endregion

		#region 方法 GetById 返回指定ID的用户组
		
		/// <summary>
		/// 返回指定ID的用户组
		/// </summary>
		/// <param name="groupId">用户组编号</param>
		public static UserGroup GetById(int groupId)
		{
			// Searches the cached list, so a group written outside Save or Delete is not seen
			// until Clear runs.
			return Current.Find(delegate (UserGroup item)
			{
				return item.Id == groupId;
			});

		}

		#endregion

		#region 方法 Load/Loadunsafe 返回指定ID的用户组

		/// <summary>
		/// 返回指定ID的用户组,不存在时抛出异常
		/// </summary>
		/// <param name="id">用户组编号</param>
		public static UserGroup Load(int id)
		{
			UserGroup result = Loadunsafe(id);

			if (result == null)
			{
				EXM.Throw(ErrorType.ContentNotFound, true);
			}

			return result;
		}

		/// <summary>
		/// 返回指定ID的用户组,如果不存在则返回null
		/// </summary>
		/// <param name="id">用户组编号</param>
		public static UserGroup Loadunsafe(int id)
		{
			// Ids below 1 return null without a database call.
			if (id < 1)
			{
				return null;
			}

			return UserGroupDao.SelectById(id);
		}

		#endregion

		#region 方法 Change(UserGroup) 根据请求改变用户组

		/// <summary>
		/// 根据请求改变用户组
		/// </summary>
		/// <param name="userGroup">用户组</param>
		public static void Change(UserGroup userGroup)
		{
            UserAccount user = UserAccountBiz.Current;

		    HttpParamHelper param = ServerContext.Current.Params;
		    HttpParam<int> dedication = param.Form["Dedication"].ToInt32(100);
		    HttpParam<string> description = param.Form["Description"].ToString(string.Empty);
		    // A field whose posted value is not OK keeps the group's current value. Title,
		    // TitleImage and Description are the exception: they always take the posted value or
		    // an empty string.
		    HttpParam<int> id = param.Form["Id"].ToId();
		    HttpParam<string> name = param.Form["Name"].ToString(1, 20);
		    HttpParam<int> orders = param.Form["Orders"].ToInt32(0);
		    HttpParam<int> parentId = param.Form["ParentId"].ToInt32(0);
		    HttpParam<int> roleId = param.Form["RoleId"].ToInt32(0);
		    HttpParam<string> title = param.Form["Title"].ToString(string.Empty);
		    HttpParam<string> titleImage = param.Form["TitleImage"].ToString(string.Empty);

            if (id.State == HttpParamStateType.OK)
            {
                userGroup.Id = id.Value;
            }

		    // The stored row, found by the Id (possibly the posted one), decides the branch. With
		    // Id 0 or no row, old is null and the group is treated as an ordinary one.
		    UserGroup old = Loadunsafe(userGroup.Id);
		    if (old == null || old.Dedication != -1)
		    {
                if (dedication.State == HttpParamStateType.OK)
                {
                    userGroup.Dedication = dedication.Value;
                }
            }

            // For a group stored with Dedication -1, the posted Dedication was skipped above, and
            // ParentId, Name and Dedication are restored from the stored row.
            if (old != null && old.Dedication == -1)
            {
                userGroup.ParentId = old.ParentId;
                userGroup.Name = old.Name;
                userGroup.Dedication = old.Dedication;
            }
            else
            {
            // Other groups must name a parent. ParentId 0, which is also the fallback for a
            // missing or invalid value, is refused, and so is an id with no row. Example: ParentId
            // 7 naming an existing group gives ParentId 7 and that group's Name.
            if (parentId.Value == 0)
            {
                EXM.Throw(ErrorType.OperateDenied, "您不能填加系统组,请选择一个用户组.", true);
            }

		        UserGroup parent = Loadunsafe(parentId.Value);
		        if (parent == null)
                {
                    EXM.Throw(ErrorType.OperateDenied, "您选择的一个系统组并不存在,请返回重新选择.", true);
                }

                userGroup.ParentId = parent.Id;
                userGroup.Name = parent.Name;
            }

            if (orders.State == HttpParamStateType.OK)
            {
                userGroup.Orders = orders.Value;
            }

            if (roleId.State == HttpParamStateType.OK)
            {
                userGroup.RoleId = roleId.Value;
            }

		    userGroup.Title = title.Value;
            userGroup.TitleImage = titleImage.Value;
            userGroup.Description = description.Value;            
		}

		#endregion		

        #region void Delete(UserGroup userGroup) 删除指定的用户组

        /// <summary>
        /// 删除指定的请组
        /// </summary>
        /// <param name="userGroup">用户组</param>
        public static void Delete(UserGroup userGroup)
        {
            // Groups with Dedication -1 cannot be deleted; any other group is removed and the
            // cache is cleared.
            if (userGroup.Dedication == -1)
            {
                EXM.Throw(ErrorType.OperateDenied, true);
            }

            UserAccount user = UserAccountBiz.Current;

            UserGroupDao.DeleteById(userGroup.Id);
            Clear();
        }

        #endregion

        #region void Save(UserGroup userGroup)

        /// <summary>
        /// 将指定的用户组数据保存到数据库中
        /// </summary>
        public static void Save(UserGroup userGroup)
        {
            // Id 0 inserts and any other id updates; the cache is cleared in both cases.
            if (userGroup.Id == 0)
            {
                UserGroupDao.Insert(userGroup);
            }
            else
            {
                UserGroupDao.UpdateById(userGroup);
            }

            Clear();
        }

        #endregion
		
        #region 方法 LoadAll() 加载全部用户组集合
        
        /// <summary>
        /// 加载全部用户组集合
        /// </summary>
        public static ComponentCollection<UserGroup> LoadAll()
        {
            return UserGroupDao.SelectAll();
        }

        #endregion
	}
}
