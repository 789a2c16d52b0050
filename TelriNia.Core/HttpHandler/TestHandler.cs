/*
 * HTTP handler that reads the first query-string key and its value. It returns early when there is
 * no key or the first key is null or empty. IsReusable true lets one instance serve many requests.
 */
using System.Web;
using System.Web.Caching;
using TelriNia.Core.Component;
using TelriNia.Core.DAO;

namespace TelriNia.Core.HttpHandler
{
    class TestHandler : IHttpHandler
    {
        #region IHttpHandler 成员

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            if (context.Request.QueryString.AllKeys.Length < 1)
                return;

            string key = context.Request.QueryString.AllKeys[0];

            if (string.IsNullOrEmpty(key)) return;

            string value = context.Request.QueryString[0];
        }
        #endregion
    }
}
