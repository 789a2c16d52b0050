/*
 * Edits the permission list of one user role. Viewing needs PermissionLoad and a valid Id. Saving
 * a postback also needs PermissionEdit. The posted Permission field replaces the role's list,
 * wrapped in leading and trailing commas. The page then redirects to itself with the same Id, so
 * the saved role is reloaded and rendered.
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
    /// 角色权限管理
    /// </summary>
    public class UserPermissionForm : ManagePage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            StyleSheet = "UserPermission.xslt";

            HasPermission(ManageTaskType.PermissionLoad);

            HttpParam<int> param = ServerContext.Id("Id");
            if (param.State != HttpParamStateType.OK)
            {
                EXM.Throw(ErrorType.ParameterNotSpecified, "户角色不存在,请返回重新选择一个角色.", true);
            }
            UserRole userRole = UserRoleBiz.Load(param.Value);

            if (IsPostBack)
            {
                // Saving checks a second permission on top of the PermissionLoad check at the top
                // of the page.
                HasPermission(ManageTaskType.PermissionEdit);

                Change(userRole);

                UserRoleBiz.Save(userRole);

                HttpUtility.Redirect(String.Format("?Id={0}", param.Value));
            }

            Render(userRole); //角色
        }

        private void Change(UserRole userRole)
        {
            if (userRole == null)
            {
                return;
            }

            HttpParam<string> permission = ServerContext.Current.Params.Form["Permission"].ToString(string.Empty);

            // Wrapping in commas puts every entry between commas, including the first and last.
            // Example: "a,b" is stored as ",a,b,". An empty field is stored as ",,".
            permission.Value = string.Format(",{0},", permission.Value);
            userRole.Permission = permission.Value;
        }
    }
}
