/*
 * An abstract holder for user group data, with each property reading and writing a protected
 * field. Authentication reads three of these values: it finds a group by Id, uses its RoleId to
 * pick the UserRole, and when ParentId is not 0 it checks the parent group's role as a fallback.
 */
using TelriNia.Framework.Component;
namespace TelriNia.Core.Model
{
    public abstract class UserGroupInfo : DataComponentBase
    {
        #region Public Property

        public int Dedication
        {
            get
            {
                return dedication;
            }
            set
            {
                dedication = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Authentication compares this value with the groupId it is given, using
        /// UserGroupBiz.Current.Find.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public int Orders
        {
            get
            {
                return orders;
            }
            set
            {
                orders = value;
            }
        }

        /// <summary>
        /// Authentication treats 0 as "no parent". Any other value is looked up as a group Id when
        /// the group's own role lacks a permission.
        /// </summary>
        public int ParentId
        {
            get
            {
                return parentId;
            }
            set
            {
                parentId = value;
            }
        }

        /// <summary>
        /// Authentication uses this value to pick the group's UserRole from UserRoleBiz.Current.
        /// </summary>
        public int RoleId
        {
            get
            {
                return roleId;
            }
            set
            {
                roleId = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string TitleImage
        {
            get
            {
                return titleImage;
            }
            set
            {
                titleImage = value;
            }
        }
        #endregion

        #region Protected Field

        /// <summary>
        /// The fields are protected so that subclasses can assign them directly.
        /// </summary>
        protected int dedication;
        protected string description;
        protected int id;
        protected string name;
        protected int orders;
        protected int parentId;
        protected int roleId;
        protected string title;
        protected string titleImage;
        #endregion
    }
}
