/*
 * Checks framework rules in-process: parameter parsing and defaults, paging links rebuilt from the
 * query, validators, HTML filters, SSO cookies, saving the web config, role permissions and a
 * digest. Each test builds a new HttpContext through Request and reads values through
 * ServerContext.Current. The "Database" collection supplies the fixture's database and
 * configuration setup, and keeps these tests from running in parallel with DatabaseTests. Dispose
 * clears HttpContext.Current so that no request carries over to the next test.
 */
using System;
using System.Globalization;
using System.IO;
using System.Web;
using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Framework.Component;
using TelriNia.Framework.Utility;
using Xunit;

namespace TelriNia.Tests
{
    /// <summary>
    /// Framework rules the site rests on, read in-process through a constructed HttpContext and
    /// the Database fixture.
    /// </summary>
    [Collection("Database")]
    public class FrameworkTests : IDisposable
    {
        /// <summary>
        /// A new request with cookies given as name, value pairs (Mono's HttpCookie constructor
        /// reads the current request's config, so they are made before it).
        /// </summary>
        private static HttpParamHelper Request(string query, params string[] cookies)
        {
            HttpContext.Current = null;
            // Arguments come in name, value pairs; integer division drops a trailing name with no
            // value, so three strings make one cookie.
            HttpCookie[] made = new HttpCookie[cookies.Length / 2];
            for (int i = 0; i < made.Length; i++)
            {
                made[i] = new HttpCookie(cookies[2 * i], cookies[2 * i + 1]);
            }
            // The query is passed without a leading '?'; response output is discarded, but
            // response cookies stay readable for the SSO test.
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/t.aspx", query), new HttpResponse(TextWriter.Null));
            foreach (HttpCookie cookie in made)
            {
                HttpContext.Current.Request.Cookies.Add(cookie);
            }
            return ServerContext.Current.Params;
        }

        public void Dispose()
        {
            HttpContext.Current = null;
        }

        [Theory]
        [InlineData("N=admin1", 4, 32, true, HttpParamStateType.OK, "admin1")]
        [InlineData("N=abc", 4, 4, false, HttpParamStateType.OutOfRange, "x")]
        [InlineData("N=1admin", 4, 32, true, HttpParamStateType.Invalid, "x")]
        [InlineData("", 1, 200, false, HttpParamStateType.None, "x")]
        public void StringLengthAndValidator(string query, int min, int max, bool validate, HttpParamStateType state, string value)
        {
            // The value falls back to the default "x" whenever the state is not OK: "abc" is 3
            // characters against a minimum of 4, "1admin" fails AccountValidator, and an absent N
            // gives None.
            HttpParam<string> p = Request(query)["N"].ToString("x", min, max, validate ? Valid.AccountValidator : (Predicate<string>)null);
            Assert.Equal(state, p.State);
            Assert.Equal(value, p.Value);
        }

        [Theory]
        [InlineData("int", "20", HttpParamStateType.OK, "20")]
        [InlineData("int", "1", HttpParamStateType.OutOfRange, "10")]
        [InlineData("int", "2.5", HttpParamStateType.Invalid, "10")]
        [InlineData("int", "", HttpParamStateType.None, "10")]
        [InlineData("id", "0", HttpParamStateType.OutOfRange, "0")]
        [InlineData("byte", "256", HttpParamStateType.Invalid, "0")]
        [InlineData("decimal", "12.50", HttpParamStateType.OK, "12.50")]
        [InlineData("bool", "on", HttpParamStateType.OK, "True")]
        [InlineData("bool", "0", HttpParamStateType.OK, "False")]
        [InlineData("bool", "yes", HttpParamStateType.Invalid, "False")]
        [InlineData("date", "2008-06-05 13:30", HttpParamStateType.OK, "2008-06-05 13:30")]
        [InlineData("enum", "Blog", HttpParamStateType.OK, "Blog")]
        [InlineData("enum", "35", HttpParamStateType.Invalid, "System")]
        [InlineData("enum", "Nothing", HttpParamStateType.Invalid, "System")]
        public void Conversions(string kind, string text, HttpParamStateType state, string value)
        {
            // The text is URL-encoded so that values such as the space in the date survive the
            // query string.
            HttpParamValue v = Request("V=" + System.Web.HttpUtility.UrlEncode(text)).QueryString["V"];
            HttpParamStateType s;
            string got;
            switch (kind)
            {
                // Default 10, range 2 to 1000: "1" is below 2, so the state is OutOfRange and the
                // value is 10.
                case "int": { var p = v.ToInt32(10, 2, 1000); s = p.State; got = p.Value.ToString(); break; }
                case "id": { var p = v.ToId(); s = p.State; got = p.Value.ToString(); break; }
                // 256 is past the byte maximum, and the data expects Invalid here rather than
                // OutOfRange.
                case "byte": { var p = v.ToByte(); s = p.State; got = p.Value.ToString(); break; }
                // Invariant culture keeps "12.50" with its scale and a '.' separator.
                case "decimal": { var p = v.ToDecimal(); s = p.State; got = p.Value.ToString(CultureInfo.InvariantCulture); break; }
                case "bool": { var p = v.ToBool(); s = p.State; got = p.Value.ToString(); break; }
                case "date": { var p = v.ToDateTime(new DateTime(2000, 1, 1)); s = p.State; got = p.Value.ToString("yyyy-MM-dd HH:mm"); break; }
                // Both the numeric text "35" and the unknown name give Invalid with the default
                // System.
                default: { var p = v.ToEnum(ChannelModelType.System); s = p.State; got = p.Value.ToString(); break; }
            }
            Assert.Equal(state, s);
            Assert.Equal(value, got);
        }

        [Theory]
        [InlineData("UserName=admin&Sex=Secrecy&Id=abc&Logins=x", "UserName=admin&Sex=Secrecy", 1)]
        [InlineData("Nickname=a%26b+c&GroupId=0", "Nickname=a%26b+c", 0)]
        public void UrlParamsRebuildPagingLinks(string query, string urlParams, int records)
        {
            Request(query);
            // MadePaging reads the current request: the expected UrlParams keep UserName and Sex,
            // drop Id=abc, Logins=x and GroupId=0, and keep the nickname still URL-encoded.
            ComponentCollection<UserAccount> users = UserAccountBiz.MadePaging();
            Assert.Equal(urlParams, users.Paging.UrlParams.ToString());
            Assert.Equal(records, users.Paging.PageComponent.Records);
        }

        [Theory]
        [InlineData("account", "admin", true)]
        [InlineData("account", "1abc", false)]
        [InlineData("account", null, false)]
        [InlineData("name", "管理员", true)]
        [InlineData("name", "ab cd", false)]
        [InlineData("email", "a.b@example.com", true)]
        [InlineData("email", "a@b", false)]
        [InlineData("password", "123456", true)]
        [InlineData("password", "12345", false)]
        public void Validators(string kind, string value, bool valid)
        {
            Predicate<string> v = kind == "account" ? Valid.AccountValidator : kind == "name" ? Valid.NameValidator
                : kind == "email" ? (Predicate<string>)Valid.EmailValidator : Valid.PasswordValidator;
            // The data expects a leading digit or null to fail the account rule, a space to fail
            // the name rule, "a@b" to fail the email rule and five digits to fail the password
            // rule.
            Assert.Equal(valid, v(value));
        }

        [Theory]
        [InlineData("ubb", "[b]x[/b] <i>", "<b>x</b> &lt;i&gt;")]
        [InlineData("ubb", "[quote]a[quote]b[/quote][/quote]", "<blockquote>a<blockquote>b</blockquote></blockquote>")]
        [InlineData("ubb", "[url=http://a.com/?x=1]A[/url]\r\n[img]/i.gif[/img]", "<a href=\"http://a.com/?x=1\" target=\"_blank\">A</a><br/><img src=\"/i.gif\" alt=\"\"/>")]
        [InlineData("ubb", "[img]javascript:alert(1)[/img]", "[img]javascript:alert(1)[/img]")]
        [InlineData("ubb", "[color=red]r[/color][email]a@b.com[/email]", "<span style=\"color:red\">r</span><a href=\"mailto:a@b.com\">a@b.com</a>")]
        [InlineData("rank", "[quote=bob]old [b]x[/b][/quote]  new\r\n[b]text[/b] <i>it</i>", "new text it")]
        [InlineData("rank", "[quote][quote]a[/quote]b[/quote]", "")]
        [InlineData("script", "<p onclick=\"x()\">a</p><script>alert(1)</script>", "<p>a</p>")]
        [InlineData("script", "<a href=\"javascript:x()\">b</a> <b>ok</b>", "<a href=\"x()\">b</a> <b>ok</b>")]
        public void HtmlFilters(string kind, string input, string output)
        {
            // The data expects UbbToHtml to encode raw HTML and nest quotes, and to leave a
            // javascript: image untouched. FilterToCommentRank drops quotes and tags and collapses
            // spaces. RemoveScript strips script blocks and on-handlers and cuts the javascript:
            // prefix from a link.
            Assert.Equal(output, kind == "ubb" ? Html.UbbToHtml(input) : kind == "rank" ? Html.FilterToCommentRank(input) : Html.RemoveScript(input));
        }

        [Fact]
        public void SsoCookieRoundTrip()
        {
            // The round trip must keep spaces and non-ASCII characters.
            Assert.Equal("1admin127.0.0.1 名", SSO.Decrypt(SSO.Encrypt("1admin127.0.0.1 名")));
            UserAccount admin = UserAccountBiz.Loadunsafe(1);
            Request("", "TelriNia_Id", "", "TelriNia_Auth", "");
            UserAccountBiz.AddSSOCookie(admin, DateTime.Now.AddDays(1));
            // The cookie values issued for user 1 are captured here to be replayed as request
            // cookies later.
            string id = HttpContext.Current.Response.Cookies["TelriNia_Id"].Value, auth = HttpContext.Current.Response.Cookies["TelriNia_Auth"].Value;
            Request("", "TelriNia_Id", "", "TelriNia_Auth", "");
            UserAccountBiz.AddSSOCookie(admin.Id, admin.TempTicket, "10.0.0.9", DateTime.Now.AddDays(1));
            string other = HttpContext.Current.Response.Cookies["TelriNia_Auth"].Value;

            Request("", "TelriNia_Id", id, "TelriNia_Auth", auth);
            Assert.Equal(1, UserAccountBiz.LoadFromCookie().Id);
            Request("", "TelriNia_Id", id, "TelriNia_Auth", other);
            Assert.Null(UserAccountBiz.LoadFromCookie());
            Request("", "TelriNia_Id", id, "TelriNia_Auth", "ABCDEF12");
            Assert.Null(UserAccountBiz.LoadFromCookie());
            Request("", "TelriNia_Id", id);
            Assert.Null(UserAccountBiz.LoadFromCookie());
        }

        [Fact]
        public void WebConfigSaveLoadRoundTrip()
        {
            Setting setting = SettingBiz.Select();
            // The stored text is kept so that the finally block restores it for other tests
            // sharing the database.
            string stored = setting.WebConfig;
            try
            {
                WebConfig config = SettingBiz.LoadConfig();
                // XML-special and CJK characters check that the saved form escapes and restores
                // them.
                config.Name = "T2 <&> 名";
                config.IsClose = false;
                config.BlogConfig.RelationalTopN = 7;
                SettingBiz.SaveConfig(config);
                // The saved text must not contain a "<WebConfig" element.
                Assert.DoesNotContain("<WebConfig", SettingBiz.Select().WebConfig);
                WebConfig back = SettingBiz.LoadConfig();
                Assert.Equal("T2 <&> 名", back.Name);
                Assert.False(back.IsClose);
                Assert.Equal(7, back.BlogConfig.RelationalTopN);
            }
            finally
            {
                setting.WebConfig = stored;
                SettingBiz.Save(setting);
                // Cleared after restoring so that a cached copy of the test settings does not
                // outlive the test.
                SettingBiz.Clear();
            }
        }

        [Fact]
        public void PermissionCompareMatchesListedFlags_NoListGrantsNothing()
        {
            Assert.True(TelriNia.Core.Security.Authentication.PermissionCompare(new UserRole { Permission = ",3,12," }, 12));
            // The list is matched item by item: 1 is refused even though "12" contains the digit
            // 1, and a role without a list grants nothing.
            Assert.False(TelriNia.Core.Security.Authentication.PermissionCompare(new UserRole { Permission = ",3,12," }, 1));
            Assert.False(TelriNia.Core.Security.Authentication.PermissionCompare(new UserRole(), 3));
        }

        [Fact]
        public void CSMD5KnownDigest()
        {
            // The digest of a fixed input is compared with a fixed uppercase hex string.
            Assert.Equal("7FEF6171469E80D32C0559F88B377245", TelriNia.Framework.Utility.Cryptography.CSMD5("admin888"));
        }
    }
}
