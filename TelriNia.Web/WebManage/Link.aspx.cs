/*
 * Admin page for managing links. Page_Load dispatches on the request action to edit, delete, a
 * cache refresh or, by default, a paged list. Each of these except the cache refresh first checks
 * its own ManageTaskType permission. Edit and delete load their target through LoadItem, and every
 * change ends with LinkBiz.SaveCache and a redirect back to the page.
 */
using System;
using TelriNia.Core;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Core.Business;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;


namespace TelriNia.Web.WebManage
{
    public class LinkForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            this.StyleSheet = "Link.xslt";

            switch (this.ServerContext.Action)
            {
                case WebAction.Edit:
                    this.Edit();
                    break;
                case WebAction.Delete:
                    this.Delete();
                    break;
                case WebAction.UpdateCache:
                    this.UpdateCache();
                    break;
                default:
                    this.List();
                    break;
            }
        }


        #region 业务
        private void List()
        {
            this.HasPermission(ManageTaskType.LinkLoad);
            this.Render(ChannelBiz.Current);
            this.Render(LinkBiz.MadePaging());
        }

        private void Edit()
        {
            this.HasPermission(ManageTaskType.LinkEdit);
            this.ServerContext.Variables.Add("Action", "Edit");

            Link link = this.LoadItem();
            // The link is rendered before the postback branch, so a GET shows its current values,
            // or none for a new link when LoadItem returns null.
            this.Render(link);
            this.Render(ChannelBiz.Current);

            if (this.IsPostBack)
            {
                if (link == null)
                {
                    // A missing or invalid Id on postback creates a new link, so the same form
                    // both adds and edits.
                    link = new Link();
                }
                LinkBiz.Change(link);
                LinkBiz.Save(link);
                // The cache is rewritten after the save so that reads served from it include the
                // change.
                LinkBiz.SaveCache();
                // "?" redirects to the same path with an empty query string, which avoids
                // resubmitting the form on refresh.
                HttpUtility.Redirect("?");
            }
        }

        private void Delete()
        {
            this.HasPermission(ManageTaskType.LinkDelete);

            Link link = this.LoadItem();
            LinkBiz.Delete(link);
            LinkBiz.SaveCache();
            HttpUtility.Redirect("?");
        }

        /// <summary>
        /// Returns null unless the Id parameter has state OK.
        /// </summary>
        private Link LoadItem()
        {
            Link link = null;
            var id = this.ServerContext.Id("Id");
            if (id.State == HttpParamStateType.OK)
            {
                link = LinkBiz.Loadunsafe(id.Value);
            }
            return link;
        }

        private void UpdateCache()
        {
            LinkBiz.SaveCache();
            HttpUtility.Redirect("?");
        }
        #endregion
    }
}
