/*
 * HTTP handler for availability checks. It reads the first query-string pair and asks
 * UserAccountBiz.Exists whether that username, nickname or email is already used. The bool result
 * is written to the response as "True" or "False".
 */
using System.Web;

using TelriNia.Core.Business;

namespace TelriNia.Core.HttpHandler
{
    public class ValidatorHandler : IHttpHandler
    {
        #region IHttpHandler Members

        public bool IsReusable 
        {
            // The handler keeps no per-request state, so ASP.NET may reuse one instance.
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            // A request with no query string writes nothing.
            if (context.Request.QueryString.AllKeys.Length < 1)
                return;

            string key = context.Request.QueryString.AllKeys[0];
            // A value without a name, such as "?abc", has a null key, so nothing is written.
            if (string.IsNullOrEmpty(key))
                return;

            // The key is matched without regard to case, and unknown keys write nothing. The value
            // is read by index 0, so it belongs to that same first key; any other pairs are
            // ignored.
            switch (key.ToLower())
            {
                case "username":
                    context.Response.Write(ValidatorUsername(context.Request.QueryString[0]));
                    break;
                case "nickname":
                    context.Response.Write(ValidatorNickname(context.Request.QueryString[0]));
                    break;
                case "email":
                    context.Response.Write(ValidatorEmail(context.Request.QueryString[0]));
                    break;
                default:
                    return;
            }
        }

        #endregion

        private bool ValidatorUsername(string username)
        {
            // Only one criterion is passed; the other two are null.
            return UserAccountBiz.Exists(username, null, null);
        }

        private bool ValidatorNickname(string nickname)
        {
            return UserAccountBiz.Exists(null, nickname, null);
        }

        private bool ValidatorEmail(string email)
        {
            return UserAccountBiz.Exists(null, null, email);
        }
    }
}
