/*
 * Checks the ManageHome permission and selects the MUI.Menu.xslt template for the management menu,
 * rendering no data itself.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;

namespace TelriNia.Web.WebManage
{
    public partial class MenuForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The menu uses the ManageHome permission.
            HasPermission(ManageTaskType.ManageHome);
            StyleSheet = "MUI.Menu.xslt";
        }
    }
}
