using TelriNia.Framework.Component;

namespace TelriNia.Core.Model
{
    /// <summary>
    /// Field values for a user role, filled by a subclass. Id is 0 and Memo, Name and Permission
    /// are null until set, so readers must handle null strings.
    /// </summary>
    public abstract class UserRoleInfo : DataComponentBase
    {
        #region Private Members (-)
        protected int id=0;
        protected string memo=null;
        protected string name=null;
        protected string permission=null;
        #endregion

        #region Public Properties (-)
		/// <summary>
		/// Gets and sets the Id
		/// <para>描述：用户组编号</para>
		/// </summary>
        public int Id
        {
            get { return id; }
            set{ id = value; }
        }

		/// <summary>
		/// Gets and sets the Memo
		/// <para>描述：用户组备注</para>
		/// </summary>
        public string Memo
        {
            get { return memo; }
            set{ memo = value; }
        }

		/// <summary>
		/// Gets and sets the Name
		/// <para>描述：用户组名称</para>
		/// </summary>
        public string Name
        {
            get { return name; }
            set{ name = value; }
        }

		/// <summary>
		/// Gets and sets the Permission
		/// <para>描述：用户组权限位串</para>
		/// </summary>
        public string Permission
        {
            get { return permission; }
            set{ permission = value; }
        }
        #endregion
    }
}
