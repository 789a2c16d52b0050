using System;
using System.Web;

namespace TelriNia.Framework.Utility
{
    /// <summary>
    /// Redirects and cookies of the current request.
    /// </summary>
    public static class HttpUtility
    {
        /// <summary>
        /// Sends the client to url and ends the request; a url that is only a query ("?…") stays on
        /// the current page.
        /// </summary>
        public static void Redirect(string url)
        {
            HttpContext context = HttpContext.Current;
            if (url != null && url.StartsWith("?"))
            {
                url = context.Request.Path + url;
            }
            context.Response.Redirect(url, true);
        }

        public static void SetCookie(string name, string value, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(name, System.Web.HttpUtility.UrlEncode(value));
            cookie.Expires = expires;
            HttpContext.Current.Response.Cookies.Set(cookie);
        }

        /// <summary>
        /// The decoded cookie value, or null when the request has no such cookie.
        /// </summary>
        public static string GetCookieValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : System.Web.HttpUtility.UrlDecode(cookie.Value);
        }
    }
}
