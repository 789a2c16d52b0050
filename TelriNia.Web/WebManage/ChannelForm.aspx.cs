using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;
using TelriNia.Framework.Utility;

namespace TelriNia.Web.WebManage
{
    public partial class ChannelForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "Channel.xslt";
            // A single permission covers both the list and edit actions.
            HasPermission(ManageTaskType.ManageHome);

            switch (ServerContext.Action)
            {
                case WebAction.Update:  // 编辑栏目
                    Edit();
                    break;
                default:
                    List();
                    break;
            }
        }

        /// <summary>
        /// 显示频道列表
        /// </summary>
        private void List()
        {
            Render(ChannelBiz.LoadAll());
        }

        /// <summary>
        /// 编辑频道: shows the channel that Id names; a post back saves it and returns to the list.
        /// </summary>
        private void Edit()
        {
            Channel channel = ChannelBiz.Load(ServerContext.Id("Id").Value);
            Render(channel);

            if (IsPostBack)
            {
                ChannelBiz.Change(channel);
                HttpUtility.Redirect("?");
            }
        }
    }
}
