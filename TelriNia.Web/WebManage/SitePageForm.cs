/*
 * Admin editor for custom site pages. The Action value routes to Edit, Delete or UpdateCache, and
 * any other value routes to a paged List. Each path checks its own permission. Edit handles both
 * new and existing pages, and LoadItem returns null when Id is absent or not OK. Every path that
 * changes data ends with a redirect to "?", which lands back on the list.
 */
using System;
using System.Web.UI;

using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using TelriNia.Core;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Core.Component;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 自定义页面
    /// </summary>
    public class SitePageForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "SitePage.xslt";

            switch (ServerContext.Action)
            {
                case WebAction.Edit:
                    Edit();
                    break;
                case WebAction.Delete:
                    Delete();
                    break;
                case WebAction.UpdateCache:
                    UpdateCache();
                    break;
                default:
                    List();
                    break;
            }
        }

        private void List()
        {
            HasPermission(ManageTaskType.PageLoad);

            ServerContext.Variables.Add("Action", "List");

            Render(SitePageBiz.MadePaging());
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.PageEdit);

            SitePage sitePage = LoadItem();

            ServerContext.Variables.Add("Action", "Edit");

            // Rendered before the postback branch, so a GET shows the form. A null page renders an
            // empty form for creating one.
            Render(sitePage);

            if (IsPostBack)
            {
                if (sitePage == null)
                {
                    // No loaded page means the postback creates a new one.
                    sitePage = new SitePage();
                }

                SitePageBiz.Change(sitePage);

                SitePageBiz.Save(sitePage);

                HttpUtility.Redirect("?");
            }
        }

        private void Delete()
        {
            HasPermission(ManageTaskType.PageDelete);

            SitePage sitePage = LoadItem();

            // An unknown or missing Id returns without deleting or redirecting.
            if (sitePage == null) return;

            SitePageBiz.Delete(sitePage);

            HttpUtility.Redirect("?");
        }

        private void UpdateCache()
        {
            HasPermission(ManageTaskType.SettingEdit);

            // This is the same SettingBiz.SaveCache call that CacheForm's Config action makes.
            SettingBiz.SaveCache();

            HttpUtility.Redirect("?");
        }

        private SitePage LoadItem()
        {
            SitePage sitePage = null;
            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State == HttpParamStateType.OK)
            {
                sitePage = SitePageBiz.Load(param.Value);
            }
            return sitePage;
        }
    }
}
