/*
 * HTTP module whose Init registers no handlers; Context_AuthenticateHandler only casts the sender
 * to HttpApplication and does nothing further.
 */
using System;
using System.Web;

using TelriNia.Framework.AppBlock;

namespace TelriNia.Core.HttpModule
{
    public class AuthenticateModule : IHttpModule
    {
        public AuthenticateModule()
        {
        }

        #region IHttpModule Members


        public void Dispose()
        {

        }

        #endregion

        #region IHttpModule Members

        public void Init(HttpApplication context)
        {
        }

        #endregion

        public void Context_AuthenticateHandler(object sender, EventArgs e)
        {
            HttpApplication httpApplication = (HttpApplication)sender;
        }
    }
}
