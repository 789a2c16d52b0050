/*
 * Drives the installed site over HTTP as a signed-in administrator and checks each admin page
 * three ways: the response (a redirect Location or the page text), the database rows read through
 * site.Db and site.Count, and the files written under Cache. Each test makes its own names with
 * Site.NewName, so rows from earlier tests do not disturb its counts. Counts that other tests can
 * change are read before the action and compared after it. Tests that change shared settings, such
 * as the keywords, put the old values back before they end.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using TelriNia.Tests.Harness;
using Xunit;
using static TelriNia.Tests.Harness.Client;

namespace TelriNia.Tests
{
    /// <summary>Admin area: sign-in, shell, settings, categories, links, site pages, caches, statistics, databases.</summary>
    [Collection("Site")]
    public class AdminTests
    {
        /// <summary>
        /// UserPass value that lets the accounts written by NewAdmin sign in with admin888.
        /// </summary>
        private const string Admin888Md5 = "7FEF6171469E80D32C0559F88B377245";
        private readonly Site site;

        public AdminTests(Site site)
        {
            // xUnit builds a new instance for every test, so Install runs before each one. The
            // Site fixture is shared by every class in the "Site" collection.
            this.site = site;
            site.Install();
        }

        private string Cache(string file)
        {
            // Returns null when the file is absent. Tests delete a cache file first, so that a
            // later non-null read proves it was written again.
            string path = Path.Combine(site.SiteDir, "Cache", file);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }


        /// <summary>An administrator written into the database (password admin888).</summary>
        private string NewAdmin(long groupId, int errors = 0)
        {
            string name = Site.NewName("ad");
            // groupId decides the account's rights through that group's role. errors presets
            // today's count of failed sign-ins, so lock-out cases need fewer requests.
            site.Db("insert into AdminAccount (GroupId, TodayLoginErrors, UserName, UserPass) values (@p0, @p1, @p2, @p3)", groupId, errors, name, Admin888Md5);
            return name;
        }

        [Fact]
        public void Login_SignsIn_AbandonSignsOut_AndPagesWithoutSessionGoToLogin()
        {
            // Each page gets a fresh client with no session. All of them must send it to the login
            // page.
            foreach (string page in new[] { "Default", "Frame", "Menu", "W", "SiteSetting", "Category", "Channel", "Link", "SitePage", "Cache", "DataFix", "Database" })
                Assert.Equal("/Manage/Login.aspx", Location(site.NewClient().Get("/Manage/" + page + ".aspx")));
            Client client = site.NewClient();
            string form = client.GetText("/Manage/Login.aspx");
            foreach (string field in new[] { "UserName", "Password", "verifyCode_adminLogin" })
                Assert.Contains("name=\"" + field + "\"", form);
            // Successful sign-ins (State = 1) are counted before and after, so the check is +1
            // however many sign-ins earlier tests made.
            long logs = site.Count("select count(*) from UserLog where UserName = 'admin' and State = 1");
            Assert.Equal("/Manage/Default.aspx", Location(client.AdminLogin("admin", "admin888")));
            Assert.Equal(logs + 1, site.Count("select count(*) from UserLog where UserName = 'admin' and State = 1"));
            Assert.Contains("<th>Users</th><td>", client.GetText("/Manage/Default.aspx"));
            // Abandon ends the session, and the next admin request is sent back to Login, which
            // proves the session is gone.
            Assert.Equal("/Default.aspx", Location(client.Get("/Manage/Abandon.aspx")));
            Assert.Equal("/Manage/Login.aspx", Location(client.Get("/Manage/Default.aspx")));
        }

        [Fact]
        public void Login_RefusesWrongCaptchaUnknownNameWrongPasswordAndLockedAccount()
        {
            Client client = site.NewClient();
            // Group 3 with three errors already counted today.
            string name = NewAdmin(3, 3);
            // The third argument is the captcha text. A wrong captcha is refused before the
            // account is looked at.
            Assert.Contains("ValidCodeError", Client.Body(client.AdminLogin(name, "admin888", "zzzz")));
            Assert.Contains("UserNotExists", Client.Body(client.AdminLogin(Site.NewName("ad"), "admin888")));
            Assert.Contains("UserPasswordError", Client.Body(client.AdminLogin(name, "wrongpass")));
            // Starting from 3, only the wrong password adds one, giving 4. The captcha failure and
            // the unknown name add nothing to this account.
            Assert.Equal(4L, site.Count("select TodayLoginErrors from AdminAccount where UserName = @p0", name));
            // The wrong password also writes one failed-sign-in log row (State = 0) for this name.
            Assert.Equal(1L, site.Count("select count(*) from UserLog where UserName = @p0 and State = 0", name));
            // The fifth error (MaxLoginErrors) locks the account: even the right password is refused.
            Assert.Contains("您的帐号被自动锁定", Client.Body(client.AdminLogin(name, "wrongpass")));
            // Once locked, the right password is refused too, and no session is created (next
            // line).
            Assert.Contains("AccessDenied", Client.Body(client.AdminLogin(name, "admin888")));
            Assert.Equal("/Manage/Login.aspx", Location(client.Get("/Manage/Default.aspx")));

            // A right password below the limit clears the earlier errors.
            string other = NewAdmin(3, 4);
            // The account starts at 4 errors, one below the lock. A right password signs in and
            // resets the count.
            site.Admin(other, "admin888");
            Assert.Equal(0L, site.Count("select TodayLoginErrors from AdminAccount where UserName = @p0", other));
        }

        [Fact]
        public void Shell_FramesTopMenuAndWelcome()
        {
            // A full-rights administrator: the frame set, the top bar with the name, the welcome
            // text and a menu entry for every admin page.
            Client admin = site.Admin();
            string frame = admin.GetText("/Manage/Frame.aspx");
            foreach (string src in new[] { "TopFrame.aspx", "Menu.aspx", "Default.aspx" })
                Assert.Contains("<frame src=\"" + src + "\"", frame);
            Assert.Contains("admin |", admin.GetText("/Manage/TopFrame.aspx"));
            Assert.Contains("admin.", admin.GetText("/Manage/W.aspx"));
            string menu = admin.GetText("/Manage/Menu.aspx");
            foreach (string page in new[] { "Default", "Channel", "SiteSetting", "Category", "Link", "SitePage", "Cache", "DataFix", "Database" })
                Assert.Contains("href=\"" + page + ".aspx", menu);
        }

        [Fact]
        public void MissingPermission_HidesMenuEntryAndShowsAuthenticationRequest_UntilCacheUserSettingItIsUnknown()
        {
            Client admin = site.Admin();
            // A page request first loads the group and role cache, so the group created below is
            // missing from it until the cache is cleared.
            admin.Get("/Manage/Default.aspx");
            string all = (string)site.Db("select Permission from UserRole where Id = 3");
            // The new role copies role 3's permission list without the code 1080. The test then
            // expects Category to be hidden and refused while Link stays allowed. The appended
            // last_insert_rowid() makes Count return the new row's id.
            long role = site.Count("insert into UserRole (Name, Permission) values (@p0, @p1); select last_insert_rowid()", Site.NewName("ad"), all.Replace(",1080,", ","));
            long group = site.Count("insert into UserGroup (Name, Title, RoleId) values (@p0, @p0, @p1); select last_insert_rowid()", Site.NewName("ad"), role);
            Client limited = site.Admin(NewAdmin(group));
            // The groups are cached: the new group has no rights until the cache is cleared.
            Assert.Contains("AuthenticationRequest", limited.GetText("/Manage/Link.aspx"));
            // Cache.aspx with Action=UserSetting clears the cached groups and roles. After it, the
            // menu and page checks follow the new role.
            Assert.Contains("用户组和角色缓存已清除", admin.GetText("/Manage/Cache.aspx?Action=UserSetting"));
            string menu = limited.GetText("/Manage/Menu.aspx");
            Assert.Contains("Link.aspx", menu);
            Assert.DoesNotContain("Category.aspx", menu);
            Assert.Contains("AuthenticationRequest", limited.GetText("/Manage/Category.aspx"));
            // With Link allowed, the list shows its edit links.
            Assert.Contains("?Action=Edit", limited.GetText("/Manage/Link.aspx"));
        }

        [Fact]
        public void SiteSetting_SavesBothChannels_RebuildsWebSiteConfig_InitializeBackupAndLoadFromDefault()
        {
            Client admin = site.Admin();
            string form = admin.GetText("/Manage/SiteSetting.aspx?Channel=System");
            // Every System setting must have a form field.
            foreach (string field in "Name Url LogoUrl Title Keywords Description Copyright BuildTime Theme StyleFile ScriptFile ICP ICPUrl IpEngine CloseReason Master MasterEmail EmailHost EmailUserName EmailUserPass PageSize ListPageSize CommentPageSize CommonRank UploadPath UserAvatar UserVerify UploadExtName ThumbSize UploadFileSize RegFilter IpFilter CommentFilter".Split(' '))
                Assert.Contains("name=\"" + field + "\"", form);
            // The conditional (?(1)| selected) makes the pattern require exactly one selected
            // option. If "true" carries " selected", "false" must not; otherwise "false" must.
            foreach (string flag in new[] { "IsClose", "IsAllowReg", "IsCommentValidate", "IsLoginValidate", "IsRegValidate" })
                Assert.Matches("<select name=\"" + flag + "\"><option value=\"true\"( selected)?>[^<]+</option><option value=\"false\"(?(1)| selected)>", form);
            // Registration is allowed on a freshly installed site.
            Assert.Contains("<select name=\"IsAllowReg\"><option value=\"true\" selected>", form);
            string blog = admin.GetText("/Manage/SiteSetting.aspx?Channel=Blog");
            foreach (string field in new[] { "Blog_IsClose", "Blog_CloseReason", "Blog_SayToMySelf", "Blog_RelationalTopN", "Blog_Announce" })
                Assert.Contains("name=\"" + field + "\"", blog);

            // The current keywords are kept so the end of the test can restore them for other
            // tests.
            string keywords = Site.NewName("ad"), original = Regex.Match((string)site.Db("select WebConfig from Setting"), "<Keywords>(.*)</Keywords>").Groups[1].Value;
            // Saving echoes the new value in the form. The lines after check that it reaches the
            // Setting row, the WebSite.config cache and the front page meta tag.
            Assert.Contains("value=\"" + keywords + "\"", Client.Body(admin.Post("/Manage/SiteSetting.aspx?Channel=System", "Keywords", keywords)));
            Assert.Contains("<Keywords>" + keywords + "</Keywords>", (string)site.Db("select WebConfig from Setting"));
            Assert.Contains(keywords, Cache("WebSite.config"));
            Assert.Contains("content=\"" + keywords + "\"", site.NewClient().GetText("/"));
            // Backup copies WebConfig into DefaultWebConfig and redirects back to the System
            // channel.
            Assert.Equal("/Manage/SiteSetting.aspx?Channel=System", Location(admin.Get("/Manage/SiteSetting.aspx?Action=Backup")));
            Assert.Equal(site.Db("select WebConfig from Setting"), site.Db("select DefaultWebConfig from Setting"));
            // Blog fields are saved into the same WebConfig XML, under element names without the
            // Blog_ prefix.
            admin.Post("/Manage/SiteSetting.aspx?Channel=Blog", "Blog_RelationalTopN", "7", "Blog_SayToMySelf", keywords);
            Assert.Contains("<RelationalTopN>7</RelationalTopN>", (string)site.Db("select WebConfig from Setting"));
            Assert.Contains("name=\"Blog_RelationalTopN\" value=\"7\"", admin.GetText("/Manage/SiteSetting.aspx?Channel=Blog"));

            // Initialize stores the built-in values (a closed site); LoadFromDefault brings back the backup.
            Assert.Equal("/Manage/SiteSetting.aspx?Channel=System", Location(admin.Get("/Manage/SiteSetting.aspx?Action=Initialize")));
            // Initialize has dropped the test keywords and closed the site.
            Assert.DoesNotContain(keywords, (string)site.Db("select WebConfig from Setting"));
            Assert.Contains("<select name=\"IsClose\"><option value=\"true\" selected>", admin.GetText("/Manage/SiteSetting.aspx?Channel=System"));
            Assert.Equal("/Manage/SiteSetting.aspx?Channel=System", Location(admin.Get("/Manage/SiteSetting.aspx?Action=LoadFromDefault")));
            // LoadFromDefault copies the backup back, so the keywords return in both the row and
            // the cache file.
            Assert.Equal(site.Db("select DefaultWebConfig from Setting"), site.Db("select WebConfig from Setting"));
            Assert.Contains(keywords, Cache("WebSite.config"));
            admin.Post("/Manage/SiteSetting.aspx?Channel=System", "Keywords", original);
            // The front page shows the site's installed name again, so the site is open once more.
            Assert.Contains("CSBlog官方网站_示例在线", site.NewClient().GetText("/"));
        }

        [Fact]
        public void Category_AddsRootAndChild_ListsTree_EditsRefusesDeletingParent_UpdatesCache()
        {
            Client admin = site.Admin();
            string root = Site.NewName("ad"), child = Site.NewName("ad");
            // Edit without an Id adds a category. ParentId 0 makes it a root.
            Assert.StartsWith("/Manage/Category.aspx", Location(admin.Post("/Manage/Category.aspx?Action=Edit", "ChannelId", "2", "ParentId", "0", "Name", root, "Title", "t", "Orders", "5", "State", "Normal")));
            long rootId = site.Count("select Id from Category where Name = @p0", root);
            // A ParentId in the query preselects that parent in the form.
            Assert.Contains("<option value=\"" + rootId + "\" selected>", admin.GetText("/Manage/Category.aspx?Action=Edit&ParentId=" + rootId));
            admin.Post("/Manage/Category.aspx?Action=Edit&ParentId=" + rootId, "ChannelId", "2", "ParentId", rootId.ToString(), "Name", child, "Title", "t", "Orders", "1", "State", "Normal");
            long childId = site.Count("select Id from Category where Name = @p0", child);
            // ChildTree lists the node and then its descendants, and ParentTree lists the node and
            // then its ancestors. For root 10 and child 11 they are "10,11" and "11,10".
            Assert.Equal(rootId + "," + childId, site.Db("select ChildTree from Category where Id = @p0", rootId));
            Assert.Equal(1L, site.Count("select ChildCount from Category where Id = @p0", rootId));
            Assert.Equal(childId + "," + rootId, site.Db("select ParentTree from Category where Id = @p0", childId));
            // In the channel list the child is shown indented with a dash.
            Assert.Contains("<td>— " + child + "</td>", admin.GetText("/Manage/Category.aspx?ChannelId=2"));
            // The Name filter keeps only the matching category and leaves out the built-in
            // General.
            string filtered = admin.GetText("/Manage/Category.aspx?Name=" + root);
            Assert.Contains(root, filtered);
            Assert.DoesNotContain("General", filtered);
            // UpdateCache writes BlogCategorys.xml, which the front page uses.
            Assert.StartsWith("/Manage/Category.aspx", Location(admin.Get("/Manage/Category.aspx?Action=UpdateCache")));
            Assert.Contains(child, Cache("BlogCategorys.xml"));
            Assert.Contains(child, site.NewClient().GetText("/"));

            // Editing keeps the parent, renames the child and hides it.
            admin.Post("/Manage/Category.aspx?Action=Edit&Id=" + childId, "ChannelId", "2", "ParentId", rootId.ToString(), "Name", child + "x", "Title", "t", "Orders", "1", "State", "Hidden");
            Assert.Equal(child + "x", site.Db("select Name from Category where Id = @p0", childId));
            // Moving the root under its own child changes nothing.
            Location(admin.Post("/Manage/Category.aspx?Action=Edit&Id=" + rootId, "ChannelId", "2", "ParentId", childId.ToString(), "Name", root, "Title", "t", "Orders", "5", "State", "Normal"));
            Assert.Equal(1L, site.Count("select count(*) from Category where Id = @p0 and ParentId = 0 and Depth = 1", rootId));
            // A category that still has a child cannot be deleted. It is deleted once the child is
            // gone.
            Assert.Contains("OperateDenied", admin.GetText("/Manage/Category.aspx?Action=Delete&Id=" + rootId));
            Assert.Equal(1L, site.Count("select count(*) from Category where Id = @p0", rootId));
            Assert.StartsWith("/Manage/Category.aspx", Location(admin.Get("/Manage/Category.aspx?Action=Delete&Id=" + childId)));
            Assert.StartsWith("/Manage/Category.aspx", Location(admin.Get("/Manage/Category.aspx?Action=Delete&Id=" + rootId)));
            Assert.Equal(0L, site.Count("select count(*) from Category where Id in (@p0, @p1)", rootId, childId));
            Assert.StartsWith("/Manage/Category.aspx", Location(admin.Get("/Manage/Category.aspx?Action=UpdateCache")));
            // The cache is rebuilt without either deleted category.
            Assert.DoesNotContain(root, Cache("BlogCategorys.xml"));
        }

        [Fact]
        public void Channel_EditShowsValues_SavesTitle_UnknownIdNotFound()
        {
            Client admin = site.Admin();
            // The update form is filled from channel 2's row.
            string form = admin.GetText("/Manage/Channel.aspx?Action=Update&Id=2");
            foreach (string field in new[] { "name=\"Name\" value=\"Blog\"", "name=\"Url\" value=\"/Blog/\"", "<option value=\"1\" selected>", "name=\"Id\" value=\"2\"" })
                Assert.Contains(field, form);
            // CreateDate is read from the form and posted back unchanged, with a new title.
            string date = Regex.Match(form, "name=\"CreateDate\" value=\"([^\"]+)\"").Groups[1].Value, title = Site.NewName("ch");
            Assert.Equal("/Manage/Channel.aspx", Location(admin.Post("/Manage/Channel.aspx?Action=Update&Id=2",
                "Name", "Blog", "Title", title, "Url", "/Blog/", "Icon", "", "CreateDate", date, "Status", "1", "Id", "2")));
            Assert.Contains("<td>Blog</td><td>" + title + "</td><td>/Blog/</td>", admin.GetText("/Manage/Channel.aspx"));
            // Model and Style are not posted, so they must keep their installed values.
            Assert.Equal(title, site.Db("select Title from Channel where Id = 2 and Model = 30 and Style = 3"));
            // An Id with no channel gives ContentNotFound.
            Assert.Contains("ContentNotFound", admin.GetText("/Manage/Channel.aspx?Action=Update&Id=99"));
        }

        [Fact]
        public void Link_AddEditDelete_FollowedByLinksXmlAndFront()
        {
            Client admin = site.Admin();
            string name = Site.NewName("ad"), url = "http://" + Site.NewName("ad") + ".example/";
            Assert.StartsWith("/Manage/Link.aspx", Location(admin.Post("/Manage/Link.aspx?Action=Edit", "ChannelId", "2", "Name", name, "Title", "t", "Url", url, "LogoUrl", "", "Orders", "1")));
            long id = site.Count("select Id from Link where Name = @p0", name);
            Assert.Contains(name, admin.GetText("/Manage/Link.aspx"));
            // Adding a link rewrites Links.xml at once, without an UpdateCache call, and the link
            // appears on the front page.
            Assert.Contains(name, Cache("Links.xml"));
            Assert.Contains("href=\"" + url + "\"", site.NewClient().GetText("/"));
            admin.Post("/Manage/Link.aspx?Action=Edit&Id=" + id, "ChannelId", "2", "Name", name + "x", "Title", "t", "Url", url, "LogoUrl", "", "Orders", "1");
            Assert.Contains(name + "x", Cache("Links.xml"));
            // Editing with an Id updates the row rather than adding one, so the URL occurs once.
            Assert.Equal(1L, site.Count("select count(*) from Link where Url = @p0", url));
            Assert.StartsWith("/Manage/Link.aspx", Location(admin.Get("/Manage/Link.aspx?Action=Delete&Id=" + id)));
            Assert.DoesNotContain(name, Cache("Links.xml"));
            // With the cache file deleted, only UpdateCache can make it exist again.
            File.Delete(Path.Combine(site.SiteDir, "Cache/Links.xml"));
            Assert.StartsWith("/Manage/Link.aspx", Location(admin.Get("/Manage/Link.aspx?Action=UpdateCache")));
            Assert.NotNull(Cache("Links.xml"));
        }

        [Fact]
        public void SitePage_AddOpensAtSiteName_EditDelete_UpdateCacheNavigation()
        {
            Client admin = site.Admin();
            string name = Site.NewName("ad");
            // Edit without an Id adds a site page.
            Assert.StartsWith("/Manage/SitePage.aspx", Location(admin.Post("/Manage/SitePage.aspx?Action=Edit", "Name", name, "Title", "T" + name, "Url", "", "Orders", "1", "Html", "<p>body " + name + "</p>", "Mode", "Auto")));
            long id = site.Count("select Id from SitePage where Name = @p0", name);
            // The admin list links to each page by name.
            Assert.Contains("/Site.aspx?Name=" + name, admin.GetText("/Manage/SitePage.aspx"));
            Assert.Contains("<p>body " + name + "</p>", site.NewClient().GetText("/Site.aspx?Name=" + name));
            Assert.StartsWith("/Manage/SitePage.aspx", Location(admin.Get("/Manage/SitePage.aspx?Action=UpdateCache")));
            // UpdateCache adds the page to the navigation in WebSite.config, linked by Id.
            Assert.Contains("/Site.aspx?Id=" + id, Cache("WebSite.config"));
            admin.Post("/Manage/SitePage.aspx?Action=Edit&Id=" + id, "Name", name, "Title", "E" + name, "Url", "", "Orders", "1", "Html", "<p>edited</p>", "Mode", "Manual");
            Assert.Contains("<p>edited</p>", site.NewClient().GetText("/Site.aspx?Name=" + name));
            Assert.StartsWith("/Manage/SitePage.aspx", Location(admin.Get("/Manage/SitePage.aspx?Action=Delete&Id=" + id)));
            // After deletion the page by name gives ContentNotFound.
            Assert.Contains("ContentNotFound", site.NewClient().GetText("/Site.aspx?Name=" + name));
            admin.Get("/Manage/SitePage.aspx?Action=UpdateCache");
            // The closing quote stops Id=12 from matching a longer id such as Id=123.
            Assert.DoesNotContain("/Site.aspx?Id=" + id + "\"", Cache("WebSite.config"));
        }

        [Theory]
        [InlineData("BlogHot", "BlogHotRank.xml", "热门博客文章的文件缓存已经生成")]
        [InlineData("LastComment", "BlogCommentLastRank.xml", "最新评论文件缓存已经生成")]
        [InlineData("Config", "WebSite.config", "站点配置及自动导航文件缓存已经生成")]
        [InlineData("Category", "BlogCategorys.xml", "所有分类文件缓存已经生成")]
        [InlineData("Link", "Links.xml", "所有友情链接文件缓存已经生成")]
        [InlineData("BlogCategoryCount", "BlogCategorys.xml", "Blog分类统计已完成")]
        [InlineData("TagReload", null, "Blog的Tags已经重新计算并更新")]
        public void Cache_ActionDoesItsWorkAndShowsItsMessage(string action, string file, string message)
        {
            Client admin = site.Admin();
            // The target file is deleted first, so a non-null read afterwards proves this action
            // wrote it. TagReload writes no file.
            if (file != null) File.Delete(Path.Combine(site.SiteDir, "Cache", file));
            // Both counts are set to 99, so BlogCategoryCount and TagReload must recompute them
            // for their checks to pass.
            site.Db("update Category set [Count] = 99 where Id = 1; update Tag set Blogs = 99 where Name = 'Welcome'");
            Assert.Contains("DataUpdateSuccess</b> " + message, admin.GetText("/Manage/Cache.aspx?Action=" + action));
            if (file != null) Assert.NotNull(Cache(file));
            if (action == "BlogCategoryCount") Assert.Equal(site.Count("select count(*) from Blog where CategoryId = 1"), site.Count("select [Count] from Category where Id = 1"));
            if (action == "TagReload") Assert.NotEqual(99L, site.Count("select Blogs from Tag where Name = 'Welcome'"));
        }

        [Fact]
        public void DataFix_ShowsStatistics_BatchUpdateRecountsUsersPostsComments()
        {
            Client admin = site.Admin();
            // A new user and a new comment make the stored statistics stale before BatchUpdate
            // runs.
            site.Db("insert into UserAccount (UserName) values (@p0); insert into Comment (BlogId, Content) values (1, 'x')", Site.NewName("ad"));
            Assert.Equal("/Manage/DataFix.aspx", Location(admin.Get("/Manage/DataFix.aspx?Action=BatchUpdate")));
            string page = admin.GetText("/Manage/DataFix.aspx");
            foreach (string[] pair in new[] { new[] { "Users", "UserAccount" }, new[] { "Blogs", "Blog" }, new[] { "Comments", "Comment" } })
            {
                long count = site.Count("select count(*) from " + pair[1]);
                Assert.Contains("<th>" + pair[0] + "</th><td>" + count + "</td>", page);
                // After BatchUpdate, the page and the Statistic row both equal the live table
                // counts.
                Assert.Equal(count, site.Count("select " + pair[0] + " from Statistic"));
            }
        }

        [Fact]
        public void Database_ListsBacksUpRestoresDeletes_NamesStayInBackup_QuitReopens()
        {
            Client admin = site.Admin();
            string backupDir = Path.Combine(site.SiteDir, "App_Data/Backup");
            Assert.Contains("<td>TelriNia.db</td>", admin.GetText("/Manage/Database.aspx"));
            Assert.Equal("/Manage/Database.aspx", Location(admin.Get("/Manage/Database.aspx?Action=Backup")));
            // Takes the backup file that sorts last by name.
            string file = Path.GetFileName(Directory.GetFiles(backupDir).OrderBy(f => f).Last());
            Assert.Contains("?Action=Restore&amp;File=" + file, admin.GetText("/Manage/Database.aspx"));
            string name = Site.NewName("ad");
            // A link inserted after the backup must be gone once that backup is restored.
            site.Db("insert into Link (Name) values (@p0)", name);
            Assert.Equal("/Manage/Database.aspx", Location(admin.Get("/Manage/Database.aspx?Action=Restore&File=" + file)));
            Assert.Equal(0L, site.Count("select count(*) from Link where Name = @p0", name));
            // File names that climb out of the backup folder with ../ are refused. The database
            // script is left in place.
            Assert.Contains("ContentNotFound", admin.GetText("/Manage/Database.aspx?Action=Restore&File=../TelriNia.db"));
            Assert.Contains("ContentNotFound", admin.GetText("/Manage/Database.aspx?Action=Delete&File=../TelriNia.sql"));
            Assert.True(File.Exists(Path.Combine(site.SiteDir, "App_Data/TelriNia.sql")));
            Assert.Equal("/Manage/Database.aspx", Location(admin.Get("/Manage/Database.aspx?Action=Delete&File=" + file)));
            Assert.False(File.Exists(Path.Combine(backupDir, file)));

            // The site's FastCGI process id, used to count its open handles on the database file.
            string pid = File.ReadAllText(Path.Combine(site.RunDir, "fastcgi.pid")).Trim();
            // A page request first, so the database is open before the counts.
            Assert.Contains("?Action=Edit", admin.GetText("/Manage/Link.aspx"));
            int before = OpenDatabaseFiles(pid);
            // A manager without the database rights cannot close the connection.
            Client limited = site.Admin(NewAdmin(2));
            // The count is taken after the limited account signs in, so only the refused Quit can
            // change it.
            int open = OpenDatabaseFiles(pid);
            Assert.Contains("AuthenticationRequest", limited.GetText("/Manage/Database.aspx?Action=Quit"));
            Assert.Equal(open, OpenDatabaseFiles(pid));
            Assert.Equal(HttpStatusCode.OK, admin.Get("/Manage/Database.aspx?Action=Quit").StatusCode);
            // Quit closes at least one handle. The next page request reopens the database and
            // brings the count back to the starting value.
            Assert.True(OpenDatabaseFiles(pid) < before);
            Assert.Contains("?Action=Edit", admin.GetText("/Manage/Link.aspx"));
            Assert.Equal(before, OpenDatabaseFiles(pid));
        }

        /// <summary>Descriptors of the site process open on the live database.</summary>
        private static int OpenDatabaseFiles(string pid)
        {
            // Lists the symlinks in /proc/<pid>/fd and counts those that end at the live database.
            // This works on Linux only. grep -c prints 0 when there is no match, so int.Parse
            // still gets a number.
            var psi = new ProcessStartInfo("bash", "-c \"ls -l /proc/" + pid + "/fd | grep -c 'App_Data/TelriNia.db$'\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
                return int.Parse(p.StandardOutput.ReadToEnd().Trim());
        }
    }
}
