/*
 * Selects the FileNotFound.xslt template for the not-found page. It checks no permission and
 * renders no data of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using TelriNia.Core.UI;

namespace TelriNia.Web.CSBlog
{
    public partial class FileNotFoundForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "FileNotFound.xslt";
        }
    }
}
