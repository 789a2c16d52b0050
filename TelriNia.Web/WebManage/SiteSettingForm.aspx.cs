/*
 * Shows and edits the site settings. A post back applies the form to the configuration, saves it
 * and refreshes the cached copy. The Initialize, LoadFromDefault and Backup actions reset, restore
 * or back up the settings and then redirect to the System channel. Each step checks its own
 * permission before it acts.
 */
using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;

namespace TelriNia.Web.WebManage
{
    /// <summary>
    /// 系统设置表单
    /// </summary>
    public partial class SiteSettingForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "SiteSetting.xslt";
            HasPermission(ManageTaskType.SettingLoad);

            // The Channel query value is passed on unchanged to the template through
            // ServerContext.Variables.
            ServerContext.Variables.Add("Channel", Request.QueryString["Channel"]);
            
            // 保存配置清单
            if (IsPostBack) 
            {
                HasPermission(ManageTaskType.SettingEdit);
                SettingBiz.Change(SettingBiz.Config);
                SettingBiz.SaveConfig(SettingBiz.Config);
                SettingBiz.SaveCache();
                SettingBiz.Clear();
            }

            // 读取默认设置清单
            if (ServerContext.Action == WebAction.Initialize)
            {
                HasPermission(ManageTaskType.SettingInit);
                SettingBiz.LoadInitConfig();
                HttpUtility.Redirect("?Channel=System");
            }

            // 读取原始设置清单
            if (ServerContext.Action == WebAction.LoadFromDefault)
            {
                HasPermission(ManageTaskType.SettingResotre);
                SettingBiz.LoadConfigFromDefault();
                HttpUtility.Redirect("?Channel=System");
            }

            // 保存为默认配置文件
            if (ServerContext.Action == WebAction.Backup)
            {
                HasPermission(ManageTaskType.SettingBackup);
                SettingBiz.SaveToDefault(SettingBiz.Config);
                HttpUtility.Redirect("?Channel=System");
            }

            // A post back does not redirect, so it reaches this line and the saved settings are
            // shown again.
            Render(SettingBiz.Select());
        }
    }
}
