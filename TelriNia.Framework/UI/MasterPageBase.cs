using System;
using System.Web.UI;
using TelriNia.Framework.Component;
using TelriNia.Framework.Configuration;

namespace TelriNia.Framework.UI
{
    /// <summary>
    /// Base page: after Page_Load it calls Save(), where the subclass transforms the context into
    /// Response.OutputStream. WebForms renders nothing of its own.
    /// </summary>
    public abstract class MasterPageBase : Page
    {
        protected static string appPrefix = ConfigHelper.Core.AppPrefix;

        private Execution execution;

        public ServerContextBase ServerContext
        {
            get { return ServerContextBase.Find(); }
        }

        public ComponentCollection<IComponent> Components
        {
            get
            {
                ServerContextBase context = ServerContextBase.Find();
                return context != null ? context.Components : null;
            }
        }

        /// <summary>
        /// Timing since the request started.
        /// </summary>
        public Execution Execution
        {
            get
            {
                if (execution == null)
                {
                    execution = new Execution();
                }
                return execution;
            }
        }

        /// <summary>
        /// The referring page, or "/" when the request has none.
        /// </summary>
        protected string UrlReferrer
        {
            get { return Request.UrlReferrer != null ? Request.UrlReferrer.ToString() : "/"; }
        }

        public virtual void Save()
        {
        }

        /// <summary>
        /// Runs after Page_Load; a page that redirected is not rendered.
        /// </summary>
        protected override void OnLoadComplete(EventArgs e)
        {
            base.OnLoadComplete(e);
            if (!Response.IsRequestBeingRedirected)
            {
                Save();
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
