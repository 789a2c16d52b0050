/*
 * Checks the ManageHome permission and selects the W.xslt template, rendering no data of its own.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;

namespace TelriNia.Web.WebManage
{
    public partial class WForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "W.xslt";
            // This page reuses the ManageHome permission.
            HasPermission(ManageTaskType.ManageHome);
        }
    }
}
