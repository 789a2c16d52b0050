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
                case WebAction.SitePage_Edit:
                    Edit();
                    break;
                case WebAction.SitePage_Delete:
                    Delete();
                    break;
                case WebAction.SitePage_UpdateCache:
                    UpdateCache();
                    break;
                default:
                    List();
                    break;
            }
        }

        private void List()
        {
            HasPermission(ManageTaskType.SitePage_List);

            ServerContext.Variables.Add("Action", "List");

            Render(SitePageBiz.MadePaging());
        }

        private void Edit()
        {
            HasPermission(ManageTaskType.SitePage_Edit);

            SitePage sitePage = LoadItem();

            ServerContext.Variables.Add("Action", "Edit");

            Render(sitePage);

            if (IsPostBack)
            {
                if (sitePage == null)
                {
                    sitePage = new SitePage();
                }

                SitePageBiz.Change(sitePage);

                SitePageBiz.Save(sitePage);

                HttpUtility.Redirect("?");
            }
        }

        private void Delete()
        {
            HasPermission(ManageTaskType.SitePage_Delete);

            SitePage sitePage = LoadItem();

            if (sitePage == null) return;

            SitePageBiz.Delete(sitePage);

            HttpUtility.Redirect("?");
        }

        private void UpdateCache()
        {
            HasPermission(ManageTaskType.Setting_Change);

            SettingBiz.SaveCache();

            HttpUtility.Redirect("?");
        }

        private SitePage LoadItem()
        {
            SitePage sitePage = null;
            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State == HttpParamStateType.Available)
            {
                sitePage = SitePageBiz.Load(param.Value);
            }
            return sitePage;
        }
    }
}
