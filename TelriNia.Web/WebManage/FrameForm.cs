/*
 * Admin frame page that checks the ManageHome permission and selects the MUI.Frame.xslt
 * stylesheet, with no data rendered.
 */
using System;
using System.Web.UI;

using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 管理界面框架
    /// </summary>
    public class FrameForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HasPermission(ManageTaskType.ManageHome);

            StyleSheet = "MUI.Frame.xslt";
        }
    }
}
