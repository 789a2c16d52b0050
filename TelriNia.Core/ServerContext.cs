/*
 * A request context derived from ServerContextBase and reached through Current. It adds an Action
 * enum parsed from the request parameters and a UserAccount that is loaded on demand. The first
 * read of User loads UserAccountBiz.Current, sets its element name to "UserInfo" and adds it to
 * Components. OnPreTransform assigns the user if nothing has loaded or set it earlier in the
 * request.
 */
using System;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
namespace TelriNia.Core
{
    public class ServerContext : ServerContextBase
    {
        #region Property

        public static ServerContext Current
        {
            get
            {
                return Instance<ServerContext>();
            }
        }

        public TelriNia.Core.Component.WebAction Action
        {
            get
            {
                // When ToEnum gives no value, for example because Action is missing,
                // GetValueOrDefault returns the enum's default value.
                return Params["Action"].ToEnum<TelriNia.Core.Component.WebAction>().GetValueOrDefault();
            }
        }

        public override string Theme
        {
            get
            {
                return base.Theme;
            }
            set
            {
                base.Theme = value;
            }
        }

        /// <summary>
        /// Every read sets RefreshTime to DateTime.Now. The setter adds the value to Components
        /// each time it is assigned and does not remove a user added earlier.
        /// </summary>
        public UserAccount User
        {
            get
            {
                if (_user == null)
                {
                    _user = UserAccountBiz.Current;
                    _user.ElementName = "UserInfo";
                    Components.Add(_user);
                }

                _user.RefreshTime = DateTime.Now;
                return _user;
            }
            set
            {
                _user = value;
                Components.Add(_user);
            }
        }
        #endregion

        #region Override

        protected override void OnPreTransform(EventArgs e)
        {
            base.OnPreTransform(e);
            // Runs after the base handler and fills _user through the setter only when nothing
            // read or set User earlier in the request.
            if (_user == null)
            {
                User = UserAccountBiz.Current;
            }
        }
        #endregion

        #region Private

        private UserAccount _user;
        #endregion
    }
}
