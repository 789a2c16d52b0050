using System;
using System.Collections.Generic;
using TelriNia.Framework.Component;
using TelriNia.Framework.Configuration;

namespace TelriNia.Framework
{
    /// <summary>
    /// Per-request context: request parameters, the components and variables that the page
    /// builder writes, and the theme and stylesheet that transform them. One instance per web
    /// request (kept in HttpContext.Items); outside a web request, one per thread.
    /// </summary>
    public abstract class ServerContextBase
    {
        private const string ItemKey = "TelriNia.Framework.ServerContextBase";

        [ThreadStatic]
        private static ServerContextBase threadContext;

        private readonly System.Web.HttpContext httpContext;
        private readonly ComponentCollection<IComponent> components = new ComponentCollection<IComponent>();
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();
        private HttpParamHelper httpParams;
        private string theme;

        protected ServerContextBase()
        {
            httpContext = System.Web.HttpContext.Current;
        }

        protected static T Instance<T>() where T : ServerContextBase, new()
        {
            T context = Find() as T;
            if (context == null)
            {
                context = new T();
                System.Web.HttpContext http = System.Web.HttpContext.Current;
                if (http != null)
                {
                    http.Items[ItemKey] = context;
                }
                else
                {
                    threadContext = context;
                }
            }
            return context;
        }

        /// <summary>
        /// The context already created for this request or thread, or null.
        /// </summary>
        internal static ServerContextBase Find()
        {
            System.Web.HttpContext http = System.Web.HttpContext.Current;
            return http != null ? http.Items[ItemKey] as ServerContextBase : threadContext;
        }

        public System.Web.HttpContext HttpContext
        {
            get { return httpContext; }
        }

        public HttpParamHelper Params
        {
            get
            {
                if (httpParams == null)
                {
                    httpParams = new HttpParamHelper(httpContext);
                }
                return httpParams;
            }
        }

        public ComponentCollection<IComponent> Components
        {
            get { return components; }
        }

        public Dictionary<string, object> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// Theme folder under Themes/; the configured default theme until a page sets one.
        /// </summary>
        public virtual string Theme
        {
            get { return theme ?? ConfigHelper.Core.DefaultTheme; }
            set { theme = value; }
        }

        /// <summary>
        /// Stylesheet path relative to the theme folder; null until chosen.
        /// </summary>
        public string StyleSheet { get; set; }

        /// <summary>
        /// 1-based page number from the query key PageIndex; missing, invalid or below 1 gives 1.
        /// </summary>
        public int PageIndex
        {
            get { return Math.Max(1, Params.QueryString["PageIndex"].ToInt32(1).Value); }
        }

        public string IPAddress
        {
            get { return httpContext != null ? httpContext.Request.UserHostAddress : string.Empty; }
        }

        public HttpParam<int> Id(string name)
        {
            return Params[name].ToId();
        }

        protected virtual void OnPreTransform(EventArgs e)
        {
        }

        /// <summary>
        /// Called by the page builder just before the components are written.
        /// </summary>
        internal void PreTransform()
        {
            OnPreTransform(EventArgs.Empty);
        }
    }
}
