/*
 * Page that writes nothing of its own: on load it passes the current HttpContext to
 * VerifyCode.CreateImage, which produces the response.
 */
using System;
using System.Web.UI;


using TelriNia.Framework.Utility;

namespace TelriNia.Web.CSBlog
{
    /// <summary>
    /// 验证码生成器
    /// </summary>
    public class ValidCodeForm : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            VerifyCode vc = new VerifyCode();
            vc.CreateImage(Context);
        }
    }
}
