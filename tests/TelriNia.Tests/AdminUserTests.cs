/*
 * Integration tests drive the admin pages of a running site over HTTP and check both the returned
 * HTML and the database rows the pages wrote. All tests share the Site fixture, which supplies
 * signed-in clients, SQL queries and fresh names. New members, roles, groups and administrators
 * take names from Site.NewName, so lookups by name find only the row just made and not rows left
 * by other tests. The helpers build their state through the same pages under test. Register signs
 * up a member on the front form, EditMember posts a full member form, and LimitedManager sets up a
 * restricted administrator.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using TelriNia.Tests.Harness;
using Xunit;
using static TelriNia.Tests.Harness.Client;

namespace TelriNia.Tests
{
    /// <summary>Admin area: members, groups, roles, permissions, administrators and the user log.</summary>
    [Collection("Site")]
    public class AdminUserTests
    {
        /// <summary>
        /// Injected by xUnit for the "Site" collection. It gives clients for signing in, Db and
        /// Count for raw SQL, and NewName for unique names.
        /// </summary>
        private readonly Site site;

        public AdminUserTests(Site site)
        {
            this.site = site;
            // xUnit builds a new instance for each test, so Install runs before every test. The
            // tests rely on the seeded admin account, groups 1 to 3 and the Member and
            // Administrator roles it leaves.
            site.Install();
        }

        /// <summary>Registers a member through the front form and returns its Id.</summary>
        private int Register(string name)
        {
            // A fresh client registers without signing in, and the password is sent twice for the
            // confirm field. The success heading must appear, or the test fails here and not at a
            // later lookup.
            Assert.Contains("<h2>RegisterSuccess</h2>", Client.Body(site.NewClient().Register(name, name + "@mail.test", "secret1", "secret1")));
            // The name is fresh, so this lookup returns this member's Id. Convert accepts whatever
            // numeric type Db returns.
            return Convert.ToInt32(site.Db("select Id from UserAccount where UserName = @p0", name));
        }

        private static HttpResponseMessage EditMember(Client admin, int id, string name, params string[] more)
        {
            // Alternating name, value pairs. The defaults match a new member: group 2, male,
            // default status, zero counters and an empty password.
            string[] fields = { "UserName", name, "Nickname", "N" + name, "Email", name + "@mail.test", "Sex", "Male", "Status", "Default", "GroupId", "2", "Logins", "0", "TodayLoginErrors", "0", "UserPass", "" };
            // Each override pair finds its key and replaces the slot after it. For example, "Sex",
            // "Female" finds "Sex" at index 6 and writes "Female" into index 7. An odd trailing
            // entry is skipped by the i + 1 bound.
            for (int i = 0; i + 1 < more.Length; i += 2) fields[Array.IndexOf(fields, more[i]) + 1] = more[i + 1];
            // The raw response is returned so callers can read the save message in its body.
            return admin.Post("/Manage/User.aspx?Action=Edit&Id=" + id, fields);
        }

        /// <summary>A role with the given rights, a group (under Guests) holding it and an administrator in that group, all made through the admin pages.</summary>
        private int LimitedManager(Client admin, string permission, out string name, out int groupId)
        {
            string role = Site.NewName("r");
            name = Site.NewName("lm");
            // The permission string is comma-wrapped, as in ",1025,1026,". The role is read back
            // by its fresh name.
            Location(admin.Post("/Manage/UserRole.aspx?Action=Update", "Name", role, "Memo", "limited", "Permission", permission));
            int roleId = Convert.ToInt32(site.Db("select Id from UserRole where Name = @p0", role));
            string title = Site.NewName("g");
            // ParentId 1 puts the group under Guests. RoleId links the group to the new role, and
            // this link is how the administrator gets the rights.
            Location(admin.Post("/Manage/UserGroup.aspx?Action=Update", "ParentId", "1", "Title", title, "Description", "", "Dedication", "0", "Orders", "9", "RoleId", roleId.ToString()));
            groupId = Convert.ToInt32(site.Db("select Id from UserGroup where Title = @p0", title));
            // The administrator is made in the new group with the fixed password limpass99, which
            // callers pass to site.Admin to sign in.
            Location(admin.Post("/Manage/Manager.aspx?Action=Update", "UserName", name, "UserPass", "limpass99", "CreateDate", "", "GroupId", groupId.ToString()));
            return roleId;
        }

        private static string Rows(string html)
        {
            // Captures the second cell of every row whose first cell is a number, then joins the
            // captures with spaces so Contains can test names. For example,
            // "<tr><td>5</td><td>ua1</td>" yields "ua1".
            return string.Join(" ", Regex.Matches(html, "<tr><td>\\d+</td><td>([^<]*)</td>").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void User_ListShowsMembersWithGroupsAndRoles_FiltersAndPages()
        {
            Client admin = site.Admin();
            string a = Site.NewName("ua"), b = Site.NewName("ub");
            int idA = Register(a);
            Register(b);
            string last = null;
            // Ten more members registered after a and b fill a whole page, so the last one shows
            // the newest-first order and b drops toward page 2.
            for (int i = 0; i < 10; i++) Register(last = Site.NewName("uc"));
            // Member a gets a value in every field that differs from b's defaults, so each filter
            // below can tell them apart.
            Assert.Contains("DataSaveSuccess", Client.Body(EditMember(admin, idA, a, "Sex", "Female", "Status", "Locked", "GroupId", "3", "Logins", "7", "TodayLoginErrors", "3")));

            string list = admin.GetText("/Manage/User.aspx");
            // A member with default settings lists group Members and role Member.
            Assert.Contains("<td>" + last + "</td><td>N" + last + "</td><td>" + last + "@mail.test</td><td>Members</td><td>Member</td>", list);
            Assert.Contains("<option value=\"3\">Administrators</option>", list);
            // Logins=6 and TodayLoginErrors=2 still find a, with 7 and 3, but not b, with 0. These
            // numeric filters therefore match counts at or above the given value, not only equal
            // ones.
            foreach (string query in new[] { "Id=" + idA, "UserName=" + a, "Email=" + a + "@mail.test", "Nickname=N" + a, "GroupId=3", "Logins=6", "TodayLoginErrors=2", "Sex=Female", "Status=Locked" })
            {
                string rows = Rows(admin.GetText("/Manage/User.aspx?" + query));
                // The failure message carries the query and the rows found, to tell which filter
                // went wrong.
                Assert.True(rows.Contains(a) && !rows.Contains(b), query + ": " + rows);
            }
            // RegTime and LastLoginTime find the members of the day before the given date.
            string tomorrow = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd"), today = DateTime.Now.ToString("yyyy-MM-dd");
            foreach (string field in new[] { "RegTime", "LastLoginTime" })
            {
                // Member b has no overrides, so only the date decides whether it shows here.
                Assert.Contains(b, Rows(admin.GetText("/Manage/User.aspx?UserName=" + b + "&" + field + "=" + tomorrow)));
                Assert.DoesNotContain(b, Rows(admin.GetText("/Manage/User.aspx?UserName=" + b + "&" + field + "=" + today)));
            }

            // Newest first, ten a page; the paging links keep the filter.
            string page1 = admin.GetText("/Manage/User.aspx?Sex=Male");
            Assert.Contains(last, Rows(page1));
            // The link is HTML-encoded and repeats Sex=Male, so following it stays filtered.
            Assert.Contains("href=\"?Sex=Male&amp;PageIndex=2\"", page1);
            string page2 = admin.GetText("/Manage/User.aspx?Sex=Male&PageIndex=2");
            // The page indicator reads current/total, so "<p>2/" shows that the second page was
            // served.
            Assert.Contains("<p>2/", page2);
            // Member last is the newest, so it sits on page 1 and cannot also appear on page 2.
            Assert.DoesNotContain(last, Rows(page2));
        }

        [Fact]
        public void User_EditShowsAndStoresEveryFieldAndLogs_UnknownIdRefused_DeleteHidesMember()
        {
            Client admin = site.Admin();
            string name = Site.NewName("ue"), renamed = Site.NewName("uf");
            int id = Register(name);

            string form = admin.GetText("/Manage/User.aspx?Action=Edit&Id=" + id);
            Assert.Contains("<title>编辑会员</title>", form);
            foreach (string field in new[] { "UserName", "Nickname", "Email", "UserPass", "Sex", "Status", "GroupId", "Logins", "TodayLoginErrors" })
                Assert.Contains("name=\"" + field + "\"", form);
            // The form is pre-filled with the stored name.
            Assert.Contains("value=\"" + name + "\"", form);

            // This renames the member, sets a new password and changes every other field in one
            // save.
            string saved = Client.Body(EditMember(admin, id, renamed, "UserPass", "newpass9", "Sex", "Female", "Status", "Locked", "GroupId", "3", "Logins", "7", "TodayLoginErrors", "3"));
            Assert.Contains("Message: DataSaveSuccess", saved);
            // Female and Locked are stored as Sex 0 and Status 1. The password column must equal a
            // fixed 32-character hex value, not the typed text.
            Assert.Equal(1L, site.Count("select count(*) from UserAccount where Id = @p0 and UserName = @p1 and Nickname = @p2 and Email = @p3 and UserPass = '6AABDBF94964FABDF5B248BC4EB556BD'"
                + " and Sex = 0 and Status = 1 and GroupId = 3 and Logins = 7 and TodayLoginErrors = 3", id, renamed, "N" + renamed, renamed + "@mail.test"));
            // The change is logged with EventStyle 4 under the member's Id and the signed-in
            // admin. The memo holds the new name followed by the old one, the order the like
            // pattern requires.
            Assert.Equal(1L, site.Count("select count(*) from UserLog where EventStyle = 4 and EventId = @p0 and UserName = 'admin' and Memo like @p1", id, "%" + renamed + "%" + name + "%"));

            Assert.Contains("Error: UserNotExists</b> 不存在的用户", admin.GetText("/Manage/User.aspx?Action=Edit&Id=999999"));
            // Renaming onto the existing "admin" login is refused with the page's duplicate-name
            // error.
            Assert.Contains("存在相同的用户登录名", Client.Body(EditMember(admin, id, "admin")));

            // Delete answers with a redirect back to the list.
            Assert.Equal("/Manage/User.aspx", Location(admin.Get("/Manage/User.aspx?Action=Delete&Id=" + id)));
            // Count returns the scalar as a long. The row stays after delete, with Status 255, and
            // the list no longer shows it.
            Assert.Equal(255L, site.Count("select Status from UserAccount where Id = @p0", id));
            Assert.DoesNotContain(renamed, admin.GetText("/Manage/User.aspx?Id=" + id));
        }

        [Fact]
        public void UserGroup_UpdateAddsAndEditsGroup_DeleteRemovesIt_SystemGroupsKept()
        {
            Client admin = site.Admin();
            string title = Site.NewName("g"), retitled = Site.NewName("h");
            string list = admin.GetText("/Manage/UserGroup.aspx");
            Assert.Contains("<td>Members</td><td>Members</td><td></td><td>Member</td>", list);
            // The list page has no role picker, while the Update form has one.
            Assert.DoesNotContain("name=\"RoleId\"", list);
            Assert.Contains("name=\"RoleId\"", admin.GetText("/Manage/UserGroup.aspx?Action=Update"));

            // Name "x" is posted, but the query below finds Name 'Members'. The stored Name is
            // taken from parent group 2, not from the form.
            Assert.StartsWith("/Manage/UserGroup.aspx", Location(admin.Post("/Manage/UserGroup.aspx?Action=Update",
                "ParentId", "2", "Name", "x", "Title", title, "TitleImage", "", "Description", "d", "Dedication", "5", "Orders", "9", "RoleId", "2")));
            // Count is used here to read the new Id, and it also checks every stored field at
            // once.
            long id = site.Count("select Id from UserGroup where Title = @p0 and Name = 'Members' and ParentId = 2 and RoleId = 2 and Dedication = 5", title);
            string form = admin.GetText("/Manage/UserGroup.aspx?Action=Update&Id=" + id);
            Assert.Contains("value=\"" + title + "\"", form);
            // The form lists the groups with their parent names and roles, the new one included.
            Assert.Contains("<td>" + title + "</td><td>Members</td><td>Member</td>", form);

            // Moving the group under parent 3 changes its Name to Administrators, which shows that
            // the name follows the parent.
            Location(admin.Post("/Manage/UserGroup.aspx?Action=Update&Id=" + id, "ParentId", "3", "Title", retitled, "Description", "", "Dedication", "6", "Orders", "1", "RoleId", "3"));
            Assert.Equal(1L, site.Count("select count(*) from UserGroup where Id = @p0 and Title = @p1 and Name = 'Administrators' and RoleId = 3", id, retitled));
            // A new group needs a parent.
            Assert.Contains("您不能填加系统组", Client.Body(admin.Post("/Manage/UserGroup.aspx?Action=Update", "ParentId", "0", "Title", title)));

            // A group made here can be deleted, and the row is removed outright.
            Assert.StartsWith("/Manage/UserGroup.aspx", Location(admin.Get("/Manage/UserGroup.aspx?Action=Delete&Id=" + id)));
            Assert.Equal(0L, site.Count("select count(*) from UserGroup where Id = @p0", id));
            // Seeded group 1 is refused with OperateDenied and still exists afterward.
            Assert.Contains("Error: OperateDenied", admin.GetText("/Manage/UserGroup.aspx?Action=Delete&Id=1"));
            Assert.Equal(1L, site.Count("select count(*) from UserGroup where Id = 1"));
        }

        [Fact]
        public void UserRole_UpdateAddsAndEditsRole_DeleteRemovesIt()
        {
            Client admin = site.Admin();
            string name = Site.NewName("r"), renamed = Site.NewName("s");
            // The seeded Administrator role is listed with its memo.
            Assert.Contains("<td>Administrator</td><td>Every right</td>", admin.GetText("/Manage/UserRole.aspx"));
            Assert.Contains("name=\"Memo\"", admin.GetText("/Manage/UserRole.aspx?Action=Update"));

            // The save redirects to the list, and the permission string is stored exactly as
            // posted.
            Assert.StartsWith("/Manage/UserRole.aspx", Location(admin.Post("/Manage/UserRole.aspx?Action=Update", "Name", name, "Memo", "m", "Permission", ",1026,")));
            long id = site.Count("select Id from UserRole where Name = @p0 and Memo = 'm' and Permission = ',1026,'", name);
            // The edit form carries the rights, so renaming keeps them.
            string form = admin.GetText("/Manage/UserRole.aspx?Action=Update&Id=" + id);
            Assert.Contains("name=\"Permission\" value=\",1026,\"", form);
            Location(admin.Post("/Manage/UserRole.aspx?Action=Update&Id=" + id, "Name", renamed, "Memo", "n", "Permission", ",1026,"));
            Assert.Equal(1L, site.Count("select count(*) from UserRole where Id = @p0 and Name = @p1 and Memo = 'n' and Permission = ',1026,'", id, renamed));
            // An empty name is refused with the page's name-required message.
            Assert.Contains("角色必须要有一个名称", Client.Body(admin.Post("/Manage/UserRole.aspx?Action=Update&Id=" + id, "Name", "")));

            Assert.Equal("/Manage/UserRole.aspx", Location(admin.Get("/Manage/UserRole.aspx?Action=Delete&Id=" + id)));
            Assert.Equal(0L, site.Count("select count(*) from UserRole where Id = @p0", id));
        }

        [Fact]
        public void UserPermission_ChecksEveryRight_SavingChangesRightsAtOnce_MissingPermissionAndIdRefused()
        {
            Client admin = site.Admin();
            string name;
            int groupId;
            // The restricted role holds only 1025 and 1026, so the members page must refuse it
            // before the rights are changed.
            int roleId = LimitedManager(admin, ",1025,1026,", out name, out groupId);
            Client limited = site.Admin(name, "limpass99");
            Assert.Contains("Error: AuthenticationRequest", limited.GetText("/Manage/User.aspx"));

            string form = admin.GetText("/Manage/UserPermission.aspx?Id=" + roleId);
            // The permission page offers 55 checkboxes. Only the rights the role holds are
            // rendered with "checked".
            Assert.Equal(55, Regex.Matches(form, "<input type=\"checkbox\" name=\"Permission\"").Count);
            Assert.Contains("value=\"1026\" checked>进入首页</label>", form);
            Assert.Contains("value=\"1060\">查看会员</label>", form);
            Assert.Contains("value=\"10254\">删除自己的博客</label>", form);

            // Each ticked box posts its own Permission value, and the save redirects back to the
            // same role's page.
            Assert.Equal("/Manage/UserPermission.aspx?Id=" + roleId, Location(admin.Post("/Manage/UserPermission.aspx?Id=" + roleId,
                "Permission", "1025", "Permission", "1026", "Permission", "1060")));
            // The values are stored comma-wrapped in the order they were posted.
            Assert.Equal(",1025,1026,1060,", site.Db("select Permission from UserRole where Id = @p0", roleId));
            // The new right works on the restricted client's next request, with no new sign-in.
            Assert.Contains("<title>会员</title>", limited.GetText("/Manage/User.aspx"));
            // Rights not granted, such as the user log, are still refused.
            Assert.Contains("Error: AuthenticationRequest", limited.GetText("/Manage/UserLog.aspx"));

            // The group cache follows too: back on the Guest role the right is gone.
            Location(admin.Post("/Manage/UserGroup.aspx?Action=Update&Id=" + groupId, "ParentId", "1", "Title", "t", "Description", "", "Dedication", "0", "Orders", "9", "RoleId", "1"));
            Assert.Contains("Error: AuthenticationRequest", limited.GetText("/Manage/User.aspx"));

            // Without an Id the page reports ParameterNotSpecified.
            Assert.Contains("Error: ParameterNotSpecified</b> 户角色不存在", admin.GetText("/Manage/UserPermission.aspx"));
        }

        [Fact]
        public void Manager_UpdateAddsAndEditsAdministratorAndLogs_NewOneNeedsPassword_DeleteRemovesIt()
        {
            Client admin = site.Admin();
            string name = Site.NewName("m"), renamed = Site.NewName("n");
            string list = admin.GetText("/Manage/Manager.aspx");
            // The seeded admin is listed with group Administrators and role Administrator.
            Assert.Contains("<td>admin</td><td>Administrators</td><td>Administrator</td>", list);
            Assert.Contains("name=\"UserPass\"", admin.GetText("/Manage/Manager.aspx?Action=Update"));

            Assert.StartsWith("/Manage/Manager.aspx", Location(admin.Post("/Manage/Manager.aspx?Action=Update", "UserName", name, "UserPass", "admin888", "GroupId", "3")));
            // The password is stored as a fixed 32-character hex value, and CreateUser records the
            // signed-in admin.
            long id = site.Count("select Id from AdminAccount where UserName = @p0 and UserPass = '7FEF6171469E80D32C0559F88B377245' and GroupId = 3 and CreateUser = 'admin'", name);
            // Creation is logged with EventStyle 10005 and EventId 0.
            Assert.Equal(1L, site.Count("select count(*) from UserLog where EventStyle = 10005 and EventId = 0 and Memo like @p0", "%" + name + "%"));
            Assert.Contains("value=\"" + name + "\"", admin.GetText("/Manage/Manager.aspx?Action=Update&Id=" + id));
            // Signing in with the new credentials shows that the stored password works.
            site.Admin(name, "admin888");
            // A name and a password longer than 16 characters, which this form allows, sign in.
            string longName = Site.NewName("longadmin01");
            Location(admin.Post("/Manage/Manager.aspx?Action=Update", "UserName", longName, "UserPass", "longpassword20chars!", "GroupId", "3"));
            site.Admin(longName, "longpassword20chars!");

            // No password keeps the stored one.
            Location(admin.Post("/Manage/Manager.aspx?Action=Update&Id=" + id, "UserName", renamed, "UserPass", "", "GroupId", "2"));
            // The stored password value is unchanged after a save with an empty password.
            Assert.Equal(1L, site.Count("select count(*) from AdminAccount where Id = @p0 and UserName = @p1 and GroupId = 2 and UserPass = '7FEF6171469E80D32C0559F88B377245'", id, renamed));
            // Edits are logged with the account's Id, unlike creation.
            Assert.Equal(1L, site.Count("select count(*) from UserLog where EventStyle = 10005 and EventId = @p0 and Memo like @p1", id, "%" + renamed + "%"));

            // A new administrator needs a password, so an empty one is refused with the 8 to 40
            // character message.
            Assert.Contains("新增管理员的密码必须为8~40位的字符串", Client.Body(admin.Post("/Manage/Manager.aspx?Action=Update", "UserName", Site.NewName("p"), "UserPass", "", "GroupId", "3")));
            // A two-character login name fails the 3 to 20 character check, even when editing.
            Assert.Contains("登录户名必须为3~20位", Client.Body(admin.Post("/Manage/Manager.aspx?Action=Update&Id=" + id, "UserName", "ab", "GroupId", "3")));

            Assert.StartsWith("/Manage/Manager.aspx", Location(admin.Get("/Manage/Manager.aspx?Action=Delete&Id=" + id)));
            Assert.Equal(0L, site.Count("select count(*) from AdminAccount where Id = @p0", id));
        }

        [Fact]
        public void UserLog_ListsPagedFilteredEntries_PasswordsOnlyWithRight_DeleteClearsOldOnes()
        {
            Client admin = site.Admin();
            string member = Site.NewName("ul");
            int id = Register(member);
            // Eleven saves give eleven change entries, one more than a page holds.
            for (int i = 0; i < 11; i++) Assert.Contains("DataSaveSuccess", Client.Body(EditMember(admin, id, member)));
            string page1 = admin.GetText("/Manage/UserLog.aspx?EventId=" + id + "&EventStyle=UserChange");
            // The indicator shows page 1 of 2 and the total of 11 entries.
            Assert.Contains("<p>1/2 (11)", page1);
            // The paging link keeps both filters, with EventStyle written first even though the
            // query gave EventId first.
            Assert.Contains("href=\"?EventStyle=UserChange&amp;EventId=" + id + "&amp;PageIndex=2\"", page1);
            // The oldest change, on page 2, and the registration logged the member's ticket, not the password.
            string oldest = admin.GetText("/Manage/UserLog.aspx?EventId=" + id + "&EventStyle=UserChange&PageIndex=2");
            // The second column holds a 32-character hex value for admin-made changes.
            Assert.Matches("<td>admin</td><td>[0-9A-F]{32}</td><td>UserChange</td>", oldest);
            string registered = admin.GetText("/Manage/UserLog.aspx?UserName=" + member + "&EventStyle=Register&State=Success");
            Assert.Matches("<td>" + member + "</td><td>[0-9A-F]{32}</td><td>Register</td>", registered);
            // The plain password from registration never appears in the log pages.
            Assert.DoesNotContain("secret1", oldest + registered);
            // The registration succeeded, so the Failure filter leaves this member out.
            Assert.DoesNotContain(member, admin.GetText("/Manage/UserLog.aspx?UserName=" + member + "&State=Failure"));

            string name;
            int groupId;
            // This manager may view the log but lacks the right needed to see passwords or delete
            // entries.
            LimitedManager(admin, ",1025,1071,", out name, out groupId);
            Client limited = site.Admin(name, "limpass99");
            // Without that right the ticket column shows [N/A] in place of the hex value.
            Assert.Contains("<td>" + member + "</td><td>[N/A]</td><td>Register</td>", limited.GetText("/Manage/UserLog.aspx?UserName=" + member));
            Assert.Contains("Error: AuthenticationRequest", limited.GetText("/Manage/UserLog.aspx?Action=Delete"));

            string old = Site.NewName("old");
            // Each row holds an event style and an age in days. The memo stores the row text so
            // that each entry can be identified afterward.
            foreach (string row in new[] { "2,-121", "2,-100", "10001,-200" })
                site.Db("insert into UserLog (CreateDate, EventStyle, UserName, Memo) values (datetime('now', 'localtime', @p0 || ' days'), @p1, @p2, @p3)",
                    row.Split(',')[1], int.Parse(row.Split(',')[0]), old, row);
            Assert.Equal("/Manage/UserLog.aspx", Location(admin.Get("/Manage/UserLog.aspx?Action=Delete")));
            // Delete removes the style 2 entry from 121 days ago.
            Assert.Equal(0L, site.Count("select count(*) from UserLog where UserName = @p0 and Memo = '2,-121'", old));
            // The style 2 entry from 100 days ago and the style 10001 entry from 200 days ago both
            // remain. Removal therefore depends on both the age and the event style.
            Assert.Equal(2L, site.Count("select count(*) from UserLog where UserName = @p0", old));
        }
    }
}
