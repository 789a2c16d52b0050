/*
 * Base page for the public site. Its ServerContext property binds to ServerContext.Current on
 * first access and sets the theme from SettingBiz.Config, and on every access throws
 * WebSiteIsClosed with the configured reason while the site is closed, so StyleSheet, Components,
 * Render and Save fail then too. Save first calls StatisticBiz.AutoSave, then appends the
 * Execution component and transforms the collected components into the response. The one-argument
 * permission helpers check ServerContext.User; HasPermissionEXM leaves the outcome to
 * Authentication.HasPermission, while HasPermission returns Authentication's boolean answer.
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
using TelriNia.Core.Business;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.Security;

namespace TelriNia.Core.UI
{
    /// <summary>
    /// 用户前台界面逻辑、使用母版页
    /// </summary>
    public class MasterPage : MasterPageBase
    {
        #region 属性
        private ServerContext _serverContext;

        public new ServerContext ServerContext
        {
            get
            {
                if (_serverContext == null)
                {
                    _serverContext = ServerContext.Current;
                    // The theme is taken from the configuration only on first access.
                    _serverContext.Theme = SettingBiz.Config.Theme;
                }
                // Checked on each access, not only the first, so closing the site takes effect
                // even for a page that already holds its context.
                if (SettingBiz.Config.IsClose) // 网站未开放
                {
                    EXM.Throw(ErrorType.WebSiteIsClosed, SettingBiz.Config.CloseReason, true);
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
            // 自动统计,线程
            StatisticBiz.AutoSave();

            // Execution is added after whatever the page rendered before Save.
            this.ServerContext.Components.Add(this.Execution);
            PageBuilderProvider.Instance().Transform(this.ServerContext, Response.OutputStream);
        }

        /// <summary>
        /// 【权限验证】判断用户是否拥有相应权利，若无权利则抛出异常。
        /// </summary>
        /// <param name="task">权限任务</param>
        public void HasPermissionEXM(UserTaskType task)
        {
            // Going through ServerContext here means the closed-site check also applies before the
            // permission check.
            Authentication.HasPermission(task, ServerContext.User);
        }

        public void HasPermissionEXM(UserTaskType task, UserAccount user)
        {
            Authentication.HasPermission(task, user);
        }

        /// <summary>
        /// 【权限验证】判断用户是否拥有相应权利，若无权利则返回一个False值。
        /// </summary>
        /// <param name="task">权限任务</param>
        /// <returns>是否拥有权限，有则返回 True 。</returns>
        public bool HasPermission(UserTaskType task)
        {
            // The closed-site check applies here as well, so this can throw instead of returning
            // false.
            return Authentication.HasPermissionAsBoolen(task, ServerContext.User);
        }

        public bool HasPermission(UserTaskType task, UserAccount user)
        {
            return Authentication.HasPermissionAsBoolen(task, user);
        }

        #region 简化的方法
        public void Render(IComponent item)
        {
            Components.Add(item);
        }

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
