/*
 * Renders ExceptionBase errors raised by the application as a page through the page builder, then
 * clears the error and ends the response; other exceptions pass through untouched.
 */
using System;
using System.Web;
using TelriNia.Framework;
using TelriNia.Framework.Provider;

namespace TelriNia.Core.HttpModule
{
	public class SiteModule : IHttpModule
	{
		public string ModuleName
		{
			get
			{
				return "TelriNia.Framework.HttpModule.SiteModule";
			}
		}

		public void Dispose() { }

		public void Init(HttpApplication context)
		{
			context.Error += new EventHandler(context_Error);
		}

		private void context_Error(object sender, EventArgs e)
		{
			HttpApplication app = (HttpApplication)sender;
			HttpContext cxt = app.Context;

			// Falls back to the innermost exception when the thrown one wraps it.
			ExceptionBase ex = cxt.Server.GetLastError() as ExceptionBase;
			if(ex == null)
				ex = cxt.Server.GetLastError().GetBaseException() as ExceptionBase;
			if(ex == null)
				return;
			ServerContext sc = ServerContext.Current;
			// Redirect exceptions always get Exception.xslt; others keep any stylesheet already
			// set.
			if(ex.IsRedirect || sc.StyleSheet == null)
				sc.StyleSheet = "Exception.xslt";
			sc.Components.Add(ex);
			sc.Components.Add(new Framework.Component.Execution());

			PageBuilderProvider.Instance().Transform(sc,cxt.Response.OutputStream);

			// Clearing the error keeps the default error page from replacing the rendered output.
			cxt.ClearError();
			cxt.Response.End();
		}
	}
}
