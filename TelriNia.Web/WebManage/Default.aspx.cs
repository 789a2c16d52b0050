/*
 * Admin dashboard page: checks the ManageHome permission, then selects the Default stylesheet; it
 * renders no data of its own.
 */
using System;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.UI;


namespace TelriNia.Web.WebManage
{
    public class DefaultForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Every dashboard request needs the ManageHome permission.
            this.HasPermission(ManageTaskType.ManageHome);
            this.StyleSheet = "Default.xslt";
        }
    }
}
