using System;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.UI;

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
        /// Edit renders nothing, so an update request returns only the stylesheet.
        /// </summary>
        private void Edit()
        {

        }
    }
}
