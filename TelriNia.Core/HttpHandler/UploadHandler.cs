/*
 * Handles an HTTP upload by saving the posted fileUpload file under the Upload folder of the root
 * path with a fresh GUID name and a .gif extension, then writing a status report to the response.
 */
using System.Web;
using TelriNia.Framework.Utility;
using HttpUtility = System.Web.HttpUtility;

namespace TelriNia.Core.HttpHandler
{
    public class UploadHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return false; }
        }

        #region IHttpHandler Members

        public void ProcessRequest(HttpContext context)
        {
            HttpPostedFile file = context.Request.Files["fileUpload"];
            string path = PathUtility.RootPath + "Upload\\" + System.Guid.NewGuid().ToString("N") + ".gif";
            string temp = "t";
            // The report is written even when no file was posted; then Size shows 0 and MIME is
            // empty.
            context.Response.Write(string.Format("Path:{0} , Size{1} , MIME:{2} , temp:{3}", HttpUtility.HtmlEncode(path), file != null ? file.ContentLength : 0, file != null ? HttpUtility.HtmlEncode(file. ContentType) : null,temp));
            if (file != null)
            {
                string filename = file.FileName;
                file.SaveAs(path);
                context.Response.Write("success;File " + HttpUtility.HtmlEncode(filename) + " uploaded successfully.");
            }
        }

        #endregion
    }
}
