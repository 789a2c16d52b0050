/*
 * Answers AJAX checks with an XML message. The first query-string key, compared without case,
 * chooses a username, nickname, email or password check, and its value is the input. Any other
 * non-empty key returns only an AskServerTime action. Checks set a code of -1 for filtered or
 * badly formed input, 1 when the value is already taken and 0 when it is free. A request with no
 * keys or an empty first key returns before any message is rendered.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Core.Model;
using TelriNia.Core.UI;
using TelriNia.Framework.Utility;
using TelriNia.Framework.Component;

namespace TelriNia.Web.IService
{
    /// <summary>
    /// 用于远程AJAX调用的用户服务表单类。
    /// </summary>
    /// <remarks>
    /// 类可执行父类。
    ///     ServicePage()
    /// 执行流程：
    ///     父类构造函数 
    /// -> 装载主题和样式
    /// </remarks>
    public partial class IUserXml : ServicePage
    {
        /// <summary>
        /// 装载控件
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The content type is set before the early returns, so even an empty request is
            // answered as XML.
            Response.ContentType = "text/xml";
            StyleSheet = "IUser.xslt";

            // 构造查询参数集合
            if (Request.QueryString.AllKeys.Length < 1) 
                return;
            
            // Only the first key is used: for ?username=abc the key is username and the value is
            // abc, and any later keys are ignored.
            String query = Request.QueryString.AllKeys[0];
            if(String.IsNullOrEmpty(query)) 
                return;

            AjaxMessage ajax = new AjaxMessage();
            // QueryString[0] is the value paired with the first key; a key given twice yields its
            // values joined by commas.
            String value = Request.QueryString[0];
            switch (query.ToLower()) 
            {
                case "username":   ValidatorUsername(value, ajax); break;  // 用户名检查
                case "nickname":   ValidatorNickname(value, ajax); break;  // 呢称检查
                case "email":      ValidatorEmail(value, ajax);    break;  // Email检查
                case "password":   ValidatorPassword(value, ajax); break;  //  密码检查
                default:
                    ActiveOnline(ajax); // 默认的服务操作
                    break; 
            }
            Render(ajax);
        }

        /// <summary>
        /// 验证用户名是否可用
        /// </summary>
        /// <param name="username">用户名</param>
        /// <param name="ajax">AJAX消息</param>
        private void ValidatorUsername(String username, AjaxMessage ajax)
        {
            ajax.Action("CheckUserName", "用户名检查", username);

            // 禁止注册的字符
            if(UserAccountBiz.IsRegFiltered(username)) {
                // The filter check runs before the format check, so a filtered name reports -1
                // with the change-name hint even if it is also badly formed.
                ajax.Change("-1", "请更换用户名重试");
                return;
            }

            if(! Valid.AccountValidator(username)) {
                ajax.Change("-1", "4~32位英文开头英文数字字符串");
                return;
            }

            // A taken name returns 1, kept apart from -1 for names that can never be used.
            if(UserAccountBiz.Exists(username, null, null)) {
                ajax.Change("1", "用户已经存在");
                return;
            }

            ajax.Change("0", "该用户名可以使用");
        }

        /// <summary>
        /// 验证呢称是否可用
        /// </summary>
        /// <param name="nickname">呢称</param>
        /// <param name="ajax">AJAX消息</param>
        private void ValidatorNickname(String nickname, AjaxMessage ajax)
        {
            ajax.Action("CheckNickname", "呢称检查", nickname);

            // 禁止注册的字符
            if(UserAccountBiz.IsRegFiltered(nickname)) {
                ajax.Change("-1", "请更换呢称重试");
                return;
            }

            if(! Valid.NameValidator(nickname)) {
                ajax.Change("-1", "2~16位英文或中英文字符串");
                return;
            }
            if(UserAccountBiz.Exists(null, nickname, null)) {
                ajax.Change("1", "呢称已经存在");
                return;
            }

            ajax.Change("0", "该呢称可以使用");
        }

        /// <summary>
        /// 验证邮件地址是否可用
        /// </summary>
        /// <param name="email">Email地址</param>
        /// <param name="ajax">AJAX消息</param>
        private void ValidatorEmail(String email, AjaxMessage ajax)
        {
            ajax.Action("CheckEmail", "电子邮件检查", email);

            // Email addresses skip the registration filter that user names and nicknames go
            // through.
            if (!Valid.EmailValidator(email))
            {
                ajax.Change("-1", "Email地址不正确");
                return;
            }

            if (UserAccountBiz.Exists(null, null, email))
            {
                ajax.Change("1", "Email地址已经存在");
                return;
            }
            ajax.Change("0", "该Email可用");
        }

        /// <summary>
        /// 验证密码安全级别
        /// </summary>
        /// <param name="password">密码</param>
        /// <param name="ajax">AJAX消息</param>
        private void ValidatorPassword(String password, AjaxMessage ajax) 
        {
            ajax.Action("CheckPassword", "密码检查", password);

            // A valid password adds no result code, so the message carries only the CheckPassword
            // action.
            if (! Valid.PasswordValidator(password)) {
                ajax.Change("-1", "密码必须为 6-32 字符串");
            }
        }

        /// <summary>
        /// 服务器时间
        /// </summary>
        /// <param name="ajax">AJAX消息</param>
        private void ActiveOnline(AjaxMessage ajax)
        {
            // No Change call follows, so this message holds only the action.
            ajax.Action("AskServerTime", "服务器时间");
        }
    }
}
