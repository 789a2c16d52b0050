/*
 * Exercises the business classes' save, load, update, delete and counting methods against the
 * database from the shared "Database" collection fixture. Results are checked through the same
 * business layer or by raw SQL through Sql. Rows carry the per-process Unique suffix, so lookups
 * by title, city or tag name find only this run's rows in a database that other tests in the
 * collection also write to. NewBlog inserts posts directly, so tag, mode and hit scenarios can be
 * set up without the business layer. Tests that read category 1, statistic build 20080605 or user
 * 1 depend on rows created by the shipped SQL.
 */
using System;
using System.Linq;
using TelriNia.Core;
using TelriNia.Core.Business;
using TelriNia.Core.Component;
using TelriNia.Framework;
using TelriNia.Plus.Business;
using TelriNia.Plus.Component;
using TelriNia.Tests.Harness;
using Xunit;

namespace TelriNia.Tests
{
    /// <summary>
    /// The providers' Jet SQL through the OLE DB stand-in against a fresh database built from the
    /// shipped SQL; effects are read back through the project's load methods or straight from SQLite.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests
    {
        /// <summary>
        /// Static, so it is computed once per test process and shared by every test here; distinct
        /// prefixes (gb, city, ta, hit, rx) keep each test's rows apart.
        /// </summary>
        private static readonly string Unique = Guid.NewGuid().ToString("N").Substring(0, 6);

        private static object Sql(string sql, params object[] args)
        {
            // DataDirectory is set by the Database fixture and ends with '/', so plain
            // concatenation gives the file path; the result is the first column of the first row,
            // which SQLite gives as long for counts and ids.
            return Site.Query(AppDomain.CurrentDomain.GetData("DataDirectory") + "TelriNia.db", sql, args);
        }

        private static int NewBlog(string tags, int mode)
        {
            // The insert and last_insert_rowid() run as one command on one connection, so the
            // scalar is the new post's id, converted from SQLite's long.
            return Convert.ToInt32(Sql("insert into Blog (Title, Tags, [Mode], Summary, Content) values ('t', @p0, @p1, 's', 'c'); select last_insert_rowid();",
                tags, mode));
        }

        [Fact]
        public void GuestBookSaveLoadUpdateDelete()
        {
            var created = new DateTime(2020, 1, 2, 3, 4, 5);
            var entry = new GuestBook { Title = "gb" + Unique, Content = "hello", NickName = "nick", Email = "a@b.c", Ip = "1.2.3.4",
                Status = GbookStatusType.Member, ThreadId = 7, UserId = 1, CreateDate = created };
            GuestBookBiz.Save(entry);
            // Save does not return the new id, so it is read back by the unique title.
            int id = Convert.ToInt32(Sql("select Id from GuestBook where Title = @p0", "gb" + Unique));

            GuestBook loaded = GuestBookBiz.Load(id);
            // Compared as object arrays, so each value must match in type as well: ints, the enum
            // and a DateTime to the second.
            Assert.Equal(new object[] { id, "hello", "nick", "a@b.c", "1.2.3.4", GbookStatusType.Member, 7, 1, created },
                new object[] { loaded.Id, loaded.Content, loaded.NickName, loaded.Email, loaded.Ip, loaded.Status, loaded.ThreadId, loaded.UserId, loaded.CreateDate });

            loaded.Content = "changed";
            loaded.Status = GbookStatusType.Locked;
            GuestBookBiz.Save(loaded);
            GuestBook updated = GuestBookBiz.Load(id);
            Assert.Equal("changed", updated.Content);
            Assert.Equal(GbookStatusType.Locked, updated.Status);
            // Still one row, so saving a loaded entry that has an Id updates it instead of
            // inserting a copy.
            Assert.Equal(1L, Sql("select count(*) from GuestBook where Title = @p0", "gb" + Unique));

            GuestBookBiz.Delete(updated);
            Assert.Null(GuestBookBiz.LoadUnsafe(id));
        }

        [Fact]
        public void IpAddressSaveLoadDelete()
        {
            // Both bounds exceed Int32.MaxValue, which checks that the decimal columns round-trip
            // without truncation.
            var ip = new IpAddress { City = "city" + Unique, Country = "land", Ip1 = 3232235521m, Ip2 = 3232235775m };
            IpAddressBiz.Save(ip);
            int id = Convert.ToInt32(Sql("select Id from IpAddress where City = @p0", "city" + Unique));

            IpAddress loaded = IpAddressBiz.Load(id);
            Assert.Equal(new object[] { id, "land", 3232235521m, 3232235775m }, new object[] { loaded.Id, loaded.Country, loaded.Ip1, loaded.Ip2 });

            IpAddressBiz.Delete(loaded);
            Assert.Null(IpAddressBiz.LoadUnsafe(id));
        }

        [Fact]
        public void AddTagsCountsThenAutoCorrectRecountsFromPosts()
        {
            string a = "ta" + Unique, b = "tb" + Unique, lone = "tl" + Unique;
            // The asserts below expect the repeated name to count twice (2) and the lone name
            // once.
            TagBiz.AddTags(a + "," + a + ",," + lone);
            Func<string, int> blogs = name => TagBiz.LoadAll().Single(t => t.Name == name).Blogs;
            Assert.Equal(2, blogs(a));
            Assert.Equal(1, blogs(lone));

            NewBlog(a + "," + b, (int)BlogModeType.Public);
            NewBlog(b, (int)BlogModeType.Public);
            NewBlog(b + ",", (int)BlogModeType.Member);
            // After the recount, a is in one post and b is in three, counting the Member-mode post
            // and the one with a trailing comma; lone keeps 1 although no post carries it.
            TagBiz.AutoCorrect();
            Assert.Equal(1, blogs(a));
            Assert.Equal(3, blogs(b));
            Assert.Equal(1, blogs(lone));
            // The recount must not add a second row for an existing tag name.
            Assert.Equal(1, TagBiz.LoadAll().Count(t => t.Name == a));
        }

        [Fact]
        public void CategoryCounts()
        {
            // Rows hang under root 1: child at depth 2, then leaf under child at depth 3, both
            // starting with Count and Total 0.
            const string insert = "insert into Category (ChannelId, Model, Name, ParentId, RootId, Depth, State, [Count], Total) values (2, 30, @p0, @p1, 1, @p2, 1, 0, 0); select last_insert_rowid();";
            int child = Convert.ToInt32(Sql(insert, "c" + Unique, 1, 2));
            int leaf = Convert.ToInt32(Sql(insert, "l" + Unique, child, 3));
            // Taken first because the seeded root total need not be zero.
            int rootTotal = CategoryBiz.LoadUnsafe(1).Total;

            CategoryBiz.ChangeCount(child, 2);
            Category c = CategoryBiz.LoadUnsafe(child);
            Assert.Equal(new[] { 2, 2, 0, 0, rootTotal + 2 },
                new[] { c.Count, c.Total, CategoryBiz.LoadUnsafe(leaf).Count, CategoryBiz.LoadUnsafe(leaf).Total, CategoryBiz.LoadUnsafe(1).Total });
            // Count may go below zero: leaf ends at -1, while child's Total drops from 2 to 1 and
            // root's from +2 to +1.
            CategoryBiz.ChangeCount(CategoryBiz.LoadUnsafe(leaf), -1);
            Assert.Equal(new[] { -1, 1, rootTotal + 1 },
                new[] { CategoryBiz.LoadUnsafe(leaf).Count, CategoryBiz.LoadUnsafe(child).Total, CategoryBiz.LoadUnsafe(1).Total });
            // Root and depth 0 are read from the row.
            CategoryBiz.ChangeCount(new Category { Id = child }, 1);
            // Child Count goes from 2 to 3, its Total from 1 to 2, and root from +1 to +2.
            Assert.Equal(new[] { 3, 2, rootTotal + 2 },
                new[] { CategoryBiz.LoadUnsafe(child).Count, CategoryBiz.LoadUnsafe(child).Total, CategoryBiz.LoadUnsafe(1).Total });

            // A new child category has no children yet.
            Category made = Category.Child(CategoryBiz.LoadUnsafe(leaf));
            Assert.Equal(new[] { 0, 0 }, new[] { made.ChildCount, made.ChildCollection.Count });
        }

        [Fact]
        public void BlogLoadCountsTheHit()
        {
            int id = NewBlog("hit" + Unique, (int)BlogModeType.Public);
            // LastLook is set far in the past so that Load's refresh of it can be seen.
            Sql("update Blog set Hits = 5, LastLook = '2001-01-01 00:00:00' where Id = @p0", id);

            Blog blog = BlogBiz.Load(id);
            // Load counts the hit and returns the new value: 5 becomes 6, and the next Load gives
            // 7.
            Assert.Equal(6, blog.Hits);
            Assert.InRange(blog.LastLook, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            Assert.Equal(7, BlogBiz.Load(id).Hits);
        }

        [Fact]
        public void LoadRelationalFindsPublicPostsSharingATag()
        {
            string x = "rx" + Unique, y = "ry" + Unique;
            int self = NewBlog(x + "," + y, (int)BlogModeType.Public);
            // Eleven posts alternate between a tag that only contains x inside a longer name and
            // the tag y; the newest ten, by descending id, are expected, so matching is by
            // substring and the oldest match is cut off.
            var expected = Enumerable.Range(0, 11).Select(i => NewBlog(i % 2 == 0 ? "pre-" + x + "-post" : y, (int)BlogModeType.Public)).Reverse().Take(10).ToList();
            NewBlog(x, (int)BlogModeType.Member);
            NewBlog("other" + Unique, (int)BlogModeType.Public);

            var related = BlogBiz.LoadRelational(BlogBiz.Loadunsafe(self));
            Assert.Equal(expected, related.Select(b => b.Id).ToList());
            // Related posts come back with empty Content.
            Assert.All(related, b => Assert.Equal("", b.Content));
            // A post without tags gives null rather than an empty list.
            Assert.Null(BlogBiz.LoadRelational(new Blog { Tags = "" }));
        }

        [Fact]
        public void StatisticLoadDefaultReadsTheConfiguredBuild()
        {
            Sql("update Statistic set Visits = 4321 where BuildVersion = 20080605");
            Statistic statistic = StatisticBiz.LoadDefault();
            // The seeded row for build 20080605 has Id 1.
            Assert.Equal(new[] { 1, 20080605, 4321 }, new[] { statistic.Id, statistic.BuildVersion, statistic.Visits });

            // One recount is one read of the counter: one visit.
            StatisticBiz.Clear();
            StatisticBiz.ManualUpdateStatistic();
            // Clear followed by one manual update adds one visit: 4321 becomes 4322.
            Assert.Equal(4322, Convert.ToInt32(Sql("select Visits from Statistic where BuildVersion = 20080605")));
        }

        [Fact]
        public void MissingIdsGiveNullOrContentNotFound()
        {
            Assert.Null(BlogBiz.Loadunsafe(99999));
            // Unlike Loadunsafe, Load reports a missing id by throwing ErrorException<ErrorType>.
            Assert.Throws<ErrorException<ErrorType>>(() => BlogBiz.Load(99999));
        }
    }
}
