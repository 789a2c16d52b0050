/*
 * Handles file uploads for signed-in users. On each load it sends anonymous users (user Id 0) to
 * the site root and picks the Upload stylesheet. When the UploadFile permission is held, it also
 * adds a fresh GUID variable. On postback, UploadFile configures a FileUploadHelper from site
 * settings, saves the file and renders the helper's result.
 */
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Model;
using TelriNia.Framework.Utility;


namespace TelriNia.Web.CSBlog
{
    public class UploadForm : MasterPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (this.ServerContext.User.Id == 0)
            {
                HttpUtility.Redirect("/");
            }
            this.StyleSheet = "Upload.xslt";

            if (this.HasPermission(UserTaskType.UploadFile))
            {
                this.ServerContext.Variables.Add("GUID", System.Guid.NewGuid().ToString());
            }

            if (this.IsPostBack)
            {
                this.UploadFile();
            }
        }


        #region 业务
        private void UploadFile()
        {
            // The permission is checked again here because the postback runs this path separately
            // from the GUID step; without the permission no upload is attempted and no result is
            // rendered.
            if (!this.HasPermission(UserTaskType.UploadFile))
            {
                return;
            }

            FileUploadHelper fileUpload = new FileUploadHelper("fileUpload");
            WebConfig config = SettingBiz.Config;
            fileUpload.UploadOppositePath = config.UploadPath;
            fileUpload.AcceptExtensionPattern = config.UploadExtName;
            fileUpload.AcceptMaxLength = config.UploadFileSize;
            // ThumbSize is a comma-separated list, so a value like "a,b" becomes two entries in
            // ThumbAreas.
            fileUpload.ThumbAreas = config.ThumbSize.Split(',');
            // Path, extension pattern, size limit and thumbnail areas are all set before AutoSave
            // so that the save uses them.
            fileUpload.AutoSave();
            this.Render(fileUpload);
        }
        #endregion
    }
}
