/*
 * Selects the NoAccess.xslt template for the access-denied page and renders no data.
 */
using TelriNia.Core.UI;

namespace TelriNia.Web.CSBlog
{
    public partial class NoAccessForm : MasterPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            StyleSheet = "NoAccess.xslt";
        }
    }
}
