/*
 * Selects the TopFrame.xslt template for the management top frame, with no permission check or
 * data of its own.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;

namespace TelriNia.Web.WebManage
{
    public partial class TopFrameForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "TopFrame.xslt";
        }
    }
}
