/*
 * An IHttpModule whose Init attaches App_BeginRequest and App_EndRequest to the BeginRequest and
 * EndRequest events of the HttpApplication it receives. It also exposes the public static string
 * CONTEXT_ROLE_KEY.
 */
using System;
using System.Web;
using TelriNia.Core.Business;
namespace TelriNia.Core.HttpModule
{
    public class RunHttpModule : IHttpModule
    {
        // Fields
        public static readonly string CONTEXT_ROLE_KEY = "__CONTEXT_ROLE_KEY__";

        // Methods
        public void Dispose()
        {
        }

        /// <summary>
        /// ASP.NET calls Init once for each HttpApplication instance it creates, so the handlers
        /// are attached separately to every pooled instance.
        /// </summary>
        public void Init(HttpApplication context)
        {
            context.BeginRequest += new EventHandler(App_BeginRequest);
            context.EndRequest += new EventHandler(App_EndRequest);
        }

        private void App_BeginRequest(object sender, EventArgs e)
        {
            // The sender is the HttpApplication that raised BeginRequest.
            HttpApplication context = (HttpApplication)sender;
        }

        private void App_EndRequest(object sender, EventArgs e)
        {
        }
    }
}
