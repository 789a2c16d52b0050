/*
 * Guest book page that sets its stylesheet and then, on every request, reports through EXM.Throw
 * an OperateDenied error with a fixed message.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.CSBlog.WebPlus
{
    /// <summary>
    /// 留言簿
    /// </summary>
    public class GuestBookForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Plus/GuestBook.xslt";

            EXM.Throw(ErrorType.OperateDenied, "留言功能已关闭.", false);
        }
    }
}
