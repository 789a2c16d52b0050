/*
 * Drives the member features of the running site over HTTP through the shared Site fixture and its
 * Client helpers, then checks the outcome both in the returned page text and in the database
 * through site.Db and site.Count. Each test builds its names with Site.NewName and queries rows by
 * those names. Counters are compared against live totals rather than fixed numbers, because other
 * tests in the collection add accounts and posts too. The test that closes registration reopens it
 * in a finally block, since every class in the "Site" collection works against one site. Uploads
 * are checked both by the reply text and by the files written under site.SiteDir.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using TelriNia.Tests.Harness;
using Xunit;

namespace TelriNia.Tests
{
    /// <summary>Members: registration, login, member home, writing posts, uploads and the AJAX checks.</summary>
    [Collection("Site")]
    public class MemberTests
    {
        /// <summary>
        /// Convert.FromBase64String turns this text into bytes that the upload test posts as
        /// dot.png; the server takes it as an image and writes both the file and a _400_500
        /// thumbnail.
        /// </summary>
        private const string Png1x1 = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
        private readonly Site site;

        /// <summary>
        /// xUnit builds a new instance for every test and injects the Site shared by the "Site"
        /// collection, so Install runs before each test while rows written by earlier tests remain.
        /// </summary>
        public MemberTests(Site site)
        {
            this.site = site;
            site.Install();
        }

        [Fact]
        public void Register_StoresAccountWithMd5_LogsItAndCountsUsers()
        {
            Client client = site.NewClient();
            // Checks that the form offers each input, including ValidCode for the captcha.
            string form = client.GetText("/User/Register.aspx");
            foreach (string field in new[] { "UserName", "Nickname", "Email", "Password", "RePassword", "Sex", "ValidCode" })
                Assert.Contains("name=\"" + field + "\"", form);

            string name = Site.NewName("mb");
            Assert.Contains("<h2>RegisterSuccess</h2>", Client.Body(client.Register(name, name + "@mail.test", "secret1", "secret1")));
            // The stored password is the MD5 of the UTF-8 bytes in upper-case hex.
            // BitConverter.ToString writes byte pairs such as "0A-FF", and removing the dashes
            // gives "0AFF".
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("secret1"))).Replace("-", "");
            Assert.Equal(md5, site.Db("select UserPass from UserAccount where UserName = @p0", name));
            // site.Count is used here for a single value, not a row count: the new account's
            // GroupId must be 2.
            Assert.Equal(2L, site.Count("select GroupId from UserAccount where UserName = @p0", name));
            // Registration writes one UserLog entry with State 1; a failed login writes State 0,
            // as the login test checks.
            Assert.Equal(1L, site.Count("select count(*) from UserLog where UserName = @p0 and State = 1", name));
            // This is compared against the live row count because other tests in the collection
            // register accounts too.
            Assert.Equal(site.Count("select count(*) from UserAccount"), site.Count("select Users from Statistic"));
            // The plain password must not end up in TempTicket.
            Assert.Equal(0L, site.Count("select count(*) from UserAccount where TempTicket = 'secret1'"));

            // A password longer than 16 characters, which registration allows, signs in.
            string longName = Site.NewName("mb");
            // This password has 21 characters, and a fresh client must be able to sign in with the
            // same 21 characters.
            client.Register(longName, longName + "@mail.test", "secret1secret1secret1", "secret1secret1secret1");
            Assert.Contains("<h2>UserLoginSucceed</h2>", site.NewClient().Login(longName, "secret1secret1secret1"));
        }

        [Fact]
        public void Register_RefusesMismatchTakenNameOrEmailFilteredNameAndWrongCaptcha()
        {
            Client client = site.NewClient();
            string taken = Site.NewName("mb");
            client.Register(taken, taken + "@mail.test", "secret1", "secret1");
            string name = Site.NewName("mb");
            // A RePassword that does not match is refused with its own heading.
            Assert.Contains("<h2>UserRePasswordError</h2>", Client.Body(client.Register(name, name + "@mail.test", "secret1", "secret2")));
            // The name is reported as taken even with a new email, and on the next line the email
            // is reported as taken even with a new name.
            Assert.Contains("<h2>UserExists</h2>", Client.Body(client.Register(taken, name + "@mail.test", "secret1", "secret1")));
            Assert.Contains("<h2>UserExists</h2>", Client.Body(client.Register(name, taken + "@mail.test", "secret1", "secret1")));
            // A name starting with "vip" gets the same UserExists heading as a name that is
            // already taken.
            Assert.Contains("<h2>UserExists</h2>", Client.Body(client.Register("vip" + name, name + "@mail.test", "secret1", "secret1")));
            client.Captcha();
            // Captcha codes are four characters from 2-9 and A-Z, as the ValidCode test checks, so
            // "0000" cannot match whatever code the session holds.
            Assert.Contains("<h2>ValidCodeError</h2>", Client.Body(client.Register(name, name + "@mail.test", "secret1", "secret1", "0000")));
            // The pattern '%' || @p0 matches every name ending in name, so one query covers both
            // the plain name and "vip" + name. None of the refused attempts may leave an account
            // behind.
            Assert.Equal(0L, site.Count("select count(*) from UserAccount where UserName like '%' || @p0", name));
        }

        [Fact]
        public void Register_ClosedInSettings_IsRefused()
        {
            // Registration is switched off through the admin settings page, and every other test
            // sharing the site sees this until it is undone.
            Client admin = site.Admin();
            admin.Post("/Manage/SiteSetting.aspx?Channel=System", "IsAllowReg", "false");
            try
            {
                Client client = site.NewClient();
                // Both the form page and a posted registration answer UserRegisterIsClosed, and no
                // account is written.
                Assert.Contains("<h2>UserRegisterIsClosed</h2>", client.GetText("/User/Register.aspx"));
                string name = Site.NewName("mb");
                Assert.Contains("<h2>UserRegisterIsClosed</h2>", Client.Body(client.Register(name, name + "@mail.test", "secret1", "secret1")));
                Assert.Equal(0L, site.Count("select count(*) from UserAccount where UserName = @p0", name));
            }
            finally
            {
                // This runs even when an assertion above fails, so registration is open again for
                // the rest of the collection.
                admin.Post("/Manage/SiteSetting.aspx?Channel=System", "IsAllowReg", "true");
            }
            // Confirms the reset took effect: the registration form is back.
            Assert.Contains("name=\"UserName\"", site.NewClient().GetText("/User/Register.aspx"));
        }

        [Fact]
        public void Login_WrongPasswordCountedAndLogged_RightOneSignsIn_QuitSignsOut()
        {
            Client client = site.NewClient();
            string name = Site.NewName("mb");
            client.Register(name, name + "@mail.test", "secret1", "secret1");
            Assert.Contains("name=\"verifyCode_login\"", client.GetText("/User/Login.aspx"));

            // A wrong password raises TodayLoginErrors to 1 and writes a failed UserLog entry with
            // State 0. The member home stays closed afterwards.
            Assert.Contains("<h2>UserPasswordError</h2>", client.Login(name, "wrong99"));
            Assert.Equal(1L, site.Count("select TodayLoginErrors from UserAccount where UserName = @p0", name));
            Assert.Equal(1L, site.Count("select count(*) from UserLog where UserName = @p0 and State = 0", name));
            Assert.Contains("<h2>ContentNotFound</h2>", client.GetText("/User/Default.aspx"));

            Assert.Contains("<h2>UserLoginSucceed</h2>", client.Login(name, "secret1"));
            // A successful login resets TodayLoginErrors from 1 to 0, so the five misses at the
            // end start from a count of 0.
            Assert.Equal(0L, site.Count("select TodayLoginErrors from UserAccount where UserName = @p0", name));
            Assert.Contains("<a href=\"/User/Login.aspx?Action=Quit\">", client.GetText("/User/Default.aspx"));

            // Quit answers 302 Found pointing at /Default.aspx and ends the sign-in, so the member
            // home is refused again.
            HttpResponseMessage quit = client.Get("/User/Login.aspx?Action=Quit");
            Assert.Equal(HttpStatusCode.Found, quit.StatusCode);
            Assert.EndsWith("/Default.aspx", quit.Headers.Location.ToString());
            Assert.Contains("<h2>ContentNotFound</h2>", client.GetText("/User/Default.aspx"));

            // Five wrong passwords lock the account, even against the right one.
            for (int i = 0; i < 5; i++) client.Login(name, "wrong99");
            // After the lock, the right password gets AccessDenied instead of UserLoginSucceed.
            Assert.Contains("<h2>AccessDenied</h2>", client.Login(name, "secret1"));
        }

        [Fact]
        public void UserHome_ShowsAccountGroupRoleAndLog_EditTabShowsOnePart_MyAccountRenders()
        {
            string name;
            // NewMember returns a signed-in client and hands back the account name through the out
            // parameter; the page shows the nickname as "N" + name.
            Client client = site.NewMember(out name);
            string home = client.GetText("/User/Default.aspx");
            Assert.Contains("<td>" + name + "</td>", home);
            Assert.Contains("Group: Members", home);
            Assert.Contains("Role: Member", home);
            Assert.Contains("<h3>Log</h3>", home);
            Assert.Contains("N" + name, home);

            // Tab=Group shows the group part alone, without the role and log parts; Tab=Role shows
            // the role.
            string group = client.GetText("/User/Default.aspx?Action=Edit&Tab=Group");
            Assert.Contains("Group: Members", group);
            Assert.DoesNotContain("Role: Member", group);
            Assert.DoesNotContain("<h3>Log</h3>", group);
            Assert.Contains("Role: Member", client.GetText("/User/Default.aspx?Action=Edit&Tab=Role"));

            Assert.Contains("<td>" + name + "</td>", client.GetText("/User/MyAccount.aspx"));
        }

        [Fact]
        public void Edit_GuestRefused_MemberWritesPostWithCountsAndCaches()
        {
            // A guest opening the editor gets OperateDenied instead of a form.
            Assert.Contains("<h2>OperateDenied</h2>", site.NewClient().GetText("/Blog/Edit.aspx"));

            string name;
            Client client = site.NewMember(out name);
            Assert.Contains("<option value=\"1\">General</option>", client.GetText("/Blog/Edit.aspx"));
            string title = "Post " + name;
            // Form values are stored as codes: Mode "Member" as 2, From "Translation" as 2,
            // TopLevel "TopLevel1" as 1, and IsComment "true" as 1, as the query below checks.
            string body = Client.Body(client.Post("/Blog/Edit.aspx", "Title", title, "CategoryId", "1", "Content", "Body text",
                "Summary", "Short", "Tags", "t" + name + ",u" + name, "Mode", "Member", "From", "Translation", "FromUrl", "http://x.test/",
                "TopLevel", "TopLevel1", "IsComment", "true", "Mood", "happy", "Weather", "sunny"));
            Assert.Contains("<h2>DataSaveSuccess</h2>", body);

            // The post's Nickname column comes from the author's account: "N" + name.
            Assert.Equal(1L, site.Count("select count(*) from Blog where Title = @p0 and Content = 'Body text' and Summary = 'Short' and Mode = 2 and [From] = 2"
                + " and FromUrl = 'http://x.test/' and TopLevel = 1 and IsComment = 1 and Mood = 'happy' and Weather = 'sunny' and Nickname = @p1", title, "N" + name));
            // The comma-separated Tags value becomes two Tag rows, each with Blogs = 1.
            Assert.Equal(2L, site.Count("select count(*) from Tag where Blogs = 1 and Name in (@p0, @p1)", "t" + name, "u" + name));
            long inCategory = site.Count("select count(*) from Blog where CategoryId = 1");
            // The category's Count and the Statistic Blogs total must match live counts, because
            // other tests in the collection also write posts.
            Assert.Equal(inCategory, site.Count("select Count from Category where Id = 1"));
            Assert.Equal(site.Count("select count(*) from Blog"), site.Count("select Blogs from Statistic"));
            // After the save, the Count attribute in Cache/BlogCategorys.xml matches the live
            // number of posts in category 1.
            Assert.Contains("Count=\"" + inCategory + "\"", File.ReadAllText(Path.Combine(site.SiteDir, "Cache/BlogCategorys.xml")));
        }

        [Fact]
        public void Edit_OwnPostEditedWithStampAndDeletedWithComments_OtherMemberRefused()
        {
            string name, other;
            Client client = site.NewMember(out name);
            client.Post("/Blog/Edit.aspx", "Title", "Mine " + name, "CategoryId", "1", "Content", "First");
            // The new post's Id is found by its title, which contains the generated name.
            int id = Convert.ToInt32(site.Db("select Id from Blog where Title = @p0", "Mine " + name));

            Assert.Contains("Mine " + name, client.GetText("/Blog/Edit.aspx?Id=" + id));
            Assert.Contains("<h2>DataSaveSuccess</h2>", Client.Body(client.Post("/Blog/Edit.aspx?Id=" + id, "Title", "Mine " + name, "CategoryId", "1", "Content", "Second")));
            // The edit stamps Modify with the editor's nickname, then a fixed Chinese phrase and
            // further text.
            Assert.StartsWith("N" + name + " 最后修改于 ", (string)site.Db("select Modify from Blog where Id = @p0", id));

            // A second member is refused when viewing the editor, posting changes and deleting,
            // and the title stays as it was.
            Client intruder = site.NewMember(out other);
            Assert.Contains("<h2>AuthenticationRequest</h2>", intruder.GetText("/Blog/Edit.aspx?Id=" + id));
            Assert.Contains("<h2>AuthenticationRequest</h2>", Client.Body(intruder.Post("/Blog/Edit.aspx?Id=" + id, "Title", "Taken", "CategoryId", "1")));
            Assert.Contains("<h2>AuthenticationRequest</h2>", intruder.GetText("/Blog/Edit.aspx?Action=Delete&Id=" + id));
            Assert.Equal("Mine " + name, site.Db("select Title from Blog where Id = @p0", id));

            // A comment is added first so the delete can be shown to remove the post's comments as
            // well.
            client.Post("/Blog/Blog.aspx?Action=Update&Id=" + id, "BlogId", id.ToString(), "Content", "A comment to remove");
            Assert.Equal(1L, site.Count("select count(*) from Comment where BlogId = @p0", id));
            // The delete is sent with a Referer so the 302 reply can be checked to lead back to
            // that page.
            var delete = new HttpRequestMessage(HttpMethod.Get, site.Url("/Blog/Edit.aspx?Action=Delete&Id=" + id));
            delete.Headers.Referrer = new Uri(site.Url("/User/Default.aspx"));
            HttpResponseMessage back = client.Send(delete);
            Assert.Equal(HttpStatusCode.Found, back.StatusCode);
            Assert.EndsWith("/User/Default.aspx", back.Headers.Location.ToString());
            Assert.Equal(0L, site.Count("select count(*) from Blog where Id = @p0", id));
            Assert.Equal(0L, site.Count("select count(*) from Comment where BlogId = @p0", id));
        }

        [Fact]
        public void Upload_GuestSentHome_MemberStoresImageWithThumb_WrongExtensionOrSizeRefused()
        {
            // Guests asking for the upload page are redirected to the site root.
            HttpResponseMessage guest = site.NewClient().Get("/Upload.aspx");
            Assert.Equal(HttpStatusCode.Found, guest.StatusCode);
            Assert.EndsWith("/", guest.Headers.Location.ToString());

            string name;
            Client client = site.NewMember(out name);
            // The upload form carries a GUID field of 36 hex digits and dashes.
            Assert.Matches("name=\"GUID\" value=\"[0-9a-f-]{36}\"", client.GetText("/Upload.aspx"));

            string saved = Client.Body(client.PostFile("/Upload.aspx", "dot.png", Convert.FromBase64String(Png1x1)));
            // The saved link is /Upload/, then six digits, then a word-character name, then .png.
            // Group 1 keeps the path without its extension so the thumbnail name can be built from
            // it.
            var match = System.Text.RegularExpressions.Regex.Match(saved, "Saved: <a href=\"(/Upload/\\d{6}/\\w+)\\.png\">dot.png</a>");
            Assert.True(match.Success, saved);
            Assert.True(File.Exists(site.SiteDir + match.Groups[1].Value + ".png"));
            // The thumbnail sits next to the original, with _400_500 placed before the extension.
            Assert.True(File.Exists(site.SiteDir + match.Groups[1].Value + "_400_500.png"));
            Assert.Equal(HttpStatusCode.OK, client.Get(match.Groups[1].Value + ".png").StatusCode);

            // An .exe file is refused by its extension and gets an empty link. A .zip file passes
            // the extension check, but 2001 KB (2,049,024 bytes) is refused as TooLarge.
            Assert.Contains("ExtensionDenied: <a href=\"\">run.exe</a>", Client.Body(client.PostFile("/Upload.aspx", "run.exe", new byte[10])));
            Assert.Contains("TooLarge: <a href=\"\">big.zip</a>", Client.Body(client.PostFile("/Upload.aspx", "big.zip", new byte[2001 * 1024])));
        }

        [Fact]
        public void IUserXml_AnswersAjaxMessageWithCodes()
        {
            string name;
            site.NewMember(out name);
            // An existing username is answered as text/xml with CheckUserName and Value 1.
            HttpResponseMessage response = site.NewClient().Get("/IService/IUserXml.aspx?username=" + name);
            Assert.Equal("text/xml", response.Content.Headers.ContentType.MediaType);
            Assert.Contains("Name=\"CheckUserName\"", Client.Body(response));
            Assert.Contains("Value=\"1\"", Client.Body(response));

            // Each question is sent from a fresh client.
            Func<string, string> ask = q => site.NewClient().GetText("/IService/IUserXml.aspx?" + q);
            // The codes seen here are 1 for an existing name, nickname or email, and 0 for an
            // unused one. The code -1 comes back for a "vip" prefix, a leading digit, the email
            // "nomail" and the password "abc".
            Assert.Contains("Value=\"0\"", ask("username=" + Site.NewName("mb")));
            Assert.Contains("Value=\"-1\"", ask("username=vip" + name));
            Assert.Contains("Value=\"-1\"", ask("username=9" + name));
            Assert.Contains("Value=\"1\"", ask("nickname=N" + name));
            Assert.Contains("Value=\"0\"", ask("nickname=Z" + name));
            Assert.Contains("Value=\"1\"", ask("email=" + name + "@mail.test"));
            Assert.Contains("Value=\"-1\"", ask("email=nomail"));
            Assert.Contains("Value=\"-1\"", ask("password=abc"));
            // An accepted password gets CheckPassword with an empty Message and an empty Value
            // rather than 1.
            Assert.Contains("Name=\"CheckPassword\" Title=\"密码检查\" Message=\"\" Value=\"\"", ask("password=secret123"));
            Assert.Contains("Name=\"AskServerTime\"", ask("time=now"));
        }

        [Fact]
        public void Validator_AnswersWhetherNicknameOrEmailExists()
        {
            string name;
            site.NewMember(out name);
            Client client = site.NewClient();
            // Validator.ashx answers with the bare text True or False. The "Z" nickname and "z"
            // email prefixes make values that differ from the member's.
            Assert.Equal("True", client.GetText("/Validator.ashx?nickname=N" + name));
            Assert.Equal("False", client.GetText("/Validator.ashx?nickname=Z" + name));
            Assert.Equal("True", client.GetText("/Validator.ashx?email=" + name + "@mail.test"));
            Assert.Equal("False", client.GetText("/Validator.ashx?email=z" + name + "@mail.test"));
        }

        [Fact]
        public void UploadHandler_SavesPostedFileAndReportsIt()
        {
            // Each payload is "GIF89a" followed by a Guid in its default 36-character form, 42
            // bytes in all. The two payloads differ, so one file written over the other would be
            // caught.
            byte[] data = Encoding.ASCII.GetBytes("GIF89a" + Guid.NewGuid()), other = Encoding.ASCII.GetBytes("GIF89a" + Guid.NewGuid());
            string body = Client.Body(site.NewClient().PostFile("/UploadHandler.ashx", "pic.gif", data));
            // The reply reports the byte count, for example "Size42 ".
            Assert.Contains("Size" + data.Length + " ", body);
            Assert.EndsWith("success;File pic.gif uploaded successfully.", body);
            // The reply names the saved file after "Upload\", which is 7 characters (hence +7), up
            // to the next space. For example, "Upload\a1.gif Size42" gives SiteDir/Upload/a1.gif.
            Func<string, string> saved = text => Path.Combine(site.SiteDir, "Upload", text.Substring(text.IndexOf("Upload\\") + 7).Split(' ')[0]);
            string otherBody = Client.Body(site.NewClient().PostFile("/UploadHandler.ashx", "other.gif", other));
            // Each upload keeps its own file.
            Assert.Equal(data, File.ReadAllBytes(saved(body)));
            Assert.Equal(other, File.ReadAllBytes(saved(otherBody)));
        }
    }
}
