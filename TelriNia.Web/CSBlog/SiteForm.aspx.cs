using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.Model;
using TelriNia.Core.UI;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Web.CSBlog
{
    /// <summary>
    /// 单页面表单实现
    /// </summary>
    public partial class SiteForm : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Site.xslt";
            HttpParamHelper p = ServerContext.Current.Params;

            // A missing or invalid Id defaults to 0 and is not used for lookup unless its state is
            // OK.
            HttpParam<Int32> id = p.QueryString["Id"].ToInt32(0);

            // The name must be 1 to 40 characters to count as user input.
            HttpParam<String> name = p.QueryString["Name"].ToString(1, 40);

            SitePage sitePage = null;

            if( id.State == HttpParamStateType.OK )
                sitePage = SitePageBiz.Load(id.Value);

            // The name is used only when the Id did not find a page, so the Id wins when both are
            // given.
            if( sitePage == null && name.State == HttpParamStateType.OK )
                sitePage = SitePageBiz.Load(name.Value);

            if (sitePage == null)  // 页面不存在时
                EXM.Throw(ErrorType.ContentNotFound, true);

            // A closed page is refused before any redirect to its Url.
            if (sitePage.Mode == PageModeStyle.Close)  // 页面关闭
                EXM.Throw(ErrorType.AccessDenied, "您所查看的页面已经关闭，如有需要请联系管理员解决。", true);

            if (!String.IsNullOrEmpty(sitePage.Url))
            {
                // A page Url redirects only in the Auto and Link modes; other modes render
                // the page itself.
                if (sitePage.Mode == PageModeStyle.Auto || sitePage.Mode == PageModeStyle.Link)
                    HttpUtility.Redirect(sitePage.Url);
            }

            Render(sitePage);
        }
    }
}
