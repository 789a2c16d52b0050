/*
 * Data-repair admin page. It requires DatabaseFix for every action, then routes on the Action
 * query-string value. BatchUpdate recalculates the statistics and redirects. The default lists the
 * current Statistic. CloseAccess only redirects. After any redirect to "?", the page returns to
 * the List view.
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
    /// 数据校准管理界面
    /// </summary>
    public class DataFixForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "DataFix.xslt";

            HasPermission(ManageTaskType.DatabaseFix);

            switch (Request.QueryString["Action"])
            {
                case "CloseAccess":
                    CloseAccess();
                    break;
                case "Update":
                    Update();
                    break;
                case "BatchUpdate":
                    ManualUpdate();
                    break;
                default:
                    List();
                    break;
            }
        }

        /// <summary>
        /// 列出文件
        /// </summary>
        private void List()
        {
            Statistic statistic = StatisticBiz.Current;
            Render(statistic);
        }

        private void CloseAccess()
        {
            HttpUtility.Redirect("?");
        }

        private void Update()
        {
        }

        private void ManualUpdate()
        {
            // ManualUpdateStatistic recalculates the counts, and the redirect then reloads the
            // page so List renders the new values.
            StatisticBiz.ManualUpdateStatistic();

            HttpUtility.Redirect("?");
        }
    }
}
