/*
 * Base page for the management back end. Its ServerContext property binds to ServerContext.Current
 * on first access and forces the theme to "System.Manage"; StyleSheet, Components, Params and
 * Render all go through it, so they share one context per page. Save adds the signed-in
 * administrator under the element name "AdminInfo" and the Execution component, then transforms
 * the collected components into the response.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using TelriNia.Framework;
using TelriNia.Framework.Component;
using TelriNia.Framework.Provider;
using TelriNia.Framework.UI;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.Security;


namespace TelriNia.Core.UI
{
    public class ManagePage : MasterPageBase
    {
        #region 属性
        private ServerContext _serverContext;

        public new ServerContext ServerContext
        {
            get
            {
                // Theme is set only on the first access, so a later change to the context's Theme
                // is not overwritten here.
                if (_serverContext == null)
                {
                    _serverContext = ServerContext.Current;
                    _serverContext.Theme = "System.Manage";
                }
                return _serverContext;
            }
        }

        public string StyleSheet
        {
            get
            {
                return ServerContext.StyleSheet;
            }
            set
            {
                ServerContext.StyleSheet = value;
            }
        }

        public new ComponentCollection<IComponent> Components
        {
            get
            {
                return ServerContext.Components;
            }
        }
        #endregion

        public override void Save()
        {
            #region 当前管理员
            if (CurrentUser != null)
            {
                // The element name is changed on the object read from Session so that the
                // administrator is rendered as AdminInfo.
                CurrentUser.ElementName = "AdminInfo";
            }
            Render(CurrentUser);
            #endregion
            Render(this.Execution);
            PageBuilderProvider.Instance().Transform(this.ServerContext, Response.OutputStream);
        }

        /// <summary>
        /// 当前登录管理员
        /// </summary>
        public AdminAccount CurrentUser
        {
            get
            {
                // Reads the same appPrefix + "Admin" key form that AdminAccountBiz.WriteToSession
                // writes.
                return Session[appPrefix + "Admin"] as AdminAccount;
            }
        }

        public void HasPermission(ManageTaskType task)
        {
            // The decision is left entirely to Authentication.HasPermission with the current
            // administrator.
            Authentication.HasPermission(task, CurrentUser);
        }

        #region 简化的方法
        public HttpParamHelper Params
        {
            get
            {
                return ServerContext.Params;
            }
        }

        public void Render(IComponent item)
        {
            Components.Add(item);
        }

        /// <summary>
        /// Items are added in argument order.
        /// </summary>
        public void Render(params IComponent[] items)
        {
            foreach (IComponent item in items)
            {
                Components.Add(item);
            }
        }
        #endregion
    }
}
