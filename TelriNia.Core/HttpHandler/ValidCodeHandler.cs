/*
 * An HTTP handler that creates a VerifyCode for each request and has it write its image through
 * the request's HttpContext.
 */
using System.Web;
using System.Web.SessionState;
using TelriNia.Framework.Utility;
namespace TelriNia.Core.HttpHandler
{
    public class ValidCodeHandler : IHttpHandler, IRequiresSessionState
    {
        #region Public Property
        /// <summary>
        /// Returns true, and the handler has no instance fields because each request creates its
        /// own VerifyCode.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Public Method
        public void ProcessRequest(HttpContext context)
        {
            VerifyCode code = new VerifyCode();
            code.CreateImage(context);
        }
        #endregion
    }
}
