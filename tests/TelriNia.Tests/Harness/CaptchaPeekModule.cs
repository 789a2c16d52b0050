using System;
using System.Web;

namespace TelriNia.Tests.Harness
{
    /// <summary>
    /// Registered only in the tests' copy of Web.config: shows the session's captcha code on the
    /// captcha response, the way a person reads it from the picture.
    /// </summary>
    public class CaptchaPeekModule : IHttpModule
    {
        public const string Header = "X-Test-Captcha";

        public void Init(HttpApplication context)
        {
            context.PostRequestHandlerExecute += delegate
            {
                HttpContext http = context.Context;
                if (http.Request.Path.IndexOf("ValidCode.", StringComparison.OrdinalIgnoreCase) >= 0 && http.Session != null)
                    http.Response.AppendHeader(Header, Convert.ToString(http.Session["VerifyCode"]));
            };
        }

        public void Dispose()
        {
        }
    }
}
