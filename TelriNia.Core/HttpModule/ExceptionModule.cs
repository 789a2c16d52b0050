/*
 * HTTP module that turns framework exceptions into a rendered page. It subscribes to the
 * application's Error event; the handler looks for an ExceptionBase either as the last error or as
 * its base exception, adds it with an Execution component to the current ServerContext, transforms
 * the page into the response stream, then clears the error and ends the response. Any other
 * exception is left to the usual ASP.NET error handling.
 */
using System;
using System.Web;
using TelriNia.Framework.Provider;
using TelriNia.Framework.Configuration;

namespace TelriNia.Core.HttpModule
{
    /// <summary>
    /// 异常
    /// </summary>
    public class ExceptionModule : IHttpModule
    {
        public string ModuleName
        {
            get { return "TelriNia.Framework.HttpModule.SiteModule"; }
        }

        public void Dispose()
        {
        }

        public void Init(HttpApplication context)
        {
            context.Error += new EventHandler(this.context_Error);
        }

        void context_Error(object sender, EventArgs e)
        {
            HttpApplication application = (HttpApplication)sender;
            HttpContext context = application.Context;
            // The first cast catches framework exceptions raised directly; GetBaseException
            // unwraps ones that arrive wrapped in another exception.
            TelriNia.Framework.ExceptionBase ex = context.Server.GetLastError() as TelriNia.Framework.ExceptionBase;
            if (ex == null)
            {
                ex = context.Server.GetLastError().GetBaseException() as TelriNia.Framework.ExceptionBase;
            }
            if (ex == null)
            {
                return;
            }

            TelriNia.Framework.ServerContextBase serverContext = Core.ServerContext.Current;
            // A redirect exception always uses Exception.xslt; otherwise the page's own stylesheet
            // is kept when one was set.
            if (ex.IsRedirect || serverContext.StyleSheet == null)
                serverContext.StyleSheet = "Exception.xslt";
            serverContext.Components.Add(ex);
            serverContext.Components.Add(new Framework.Component.Execution());

            PageBuilderProvider.Instance().Transform(serverContext, context.Response.OutputStream);

            // ClearError stops ASP.NET from showing its own error page, and Response.End sends
            // what was rendered and stops further processing of the request.
            context.ClearError();
            context.Response.End();
        }
    }
}
