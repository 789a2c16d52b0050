/*
 * Reads the public pages as a guest, as another member and as the post's author, and checks each
 * rendered page against the posts, comments, tags and site pages the test has just written.
 * NewPost saves through the editor and recovers the new Id from the author's title search. Pages
 * are cut by Main to the part from the main column on, so Heading and Posts ignore the header
 * before it. Send adds a Referer for requests whose redirect returns to the calling page. The
 * closed-site test reopens the site in a finally block, because every class in the "Site"
 * collection shares one site.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using TelriNia.Tests.Harness;
using Xunit;

namespace TelriNia.Tests
{
    /// <summary>
    /// The public site over HTTP: post lists and search, the post page with its rights and comments,
    /// tags, the feed, site pages, the fixed pages and the closed site.
    /// </summary>
    [Collection("Site")]
    public class PublicSiteTests
    {
        private readonly Site site;

        /// <summary>
        /// xUnit builds a new instance per test, so Install runs before each test on the shared
        /// site.
        /// </summary>
        public PublicSiteTests(Site site)
        {
            this.site = site;
            site.Install();
        }

        [Fact]
        public void PostListPagesWithItsFiltersAndShowsTheSearchWords()
        {
            Client author = site.Member();
            string tag = Site.NewName("pg");
            // Eleven posts share one tag: ten fill page 1 and the eleventh falls on page 2.
            for (int i = 0; i < 11; i++)
                NewPost(author, Site.NewName("List"), tag);
            Client guest = site.NewClient();

            Assert.Contains("/Blog/Blog.aspx?Id=", Main(guest.GetText("/Default.aspx")));
            string page1 = Main(guest.GetText("/Blog/Default.aspx?Tag=" + tag + "&CategoryId=1"));
            Assert.Contains("<h2>" + tag + "</h2>", page1);
            Assert.Equal(10, Posts(page1));
            // The pager link on page 1 is HTML-escaped with &amp; and lists its parameters in the
            // order CategoryId, Tag, PageIndex.
            Assert.Contains("?CategoryId=1&amp;Tag=" + tag + "&amp;PageIndex=2\"", page1);
            Assert.Equal(1, Posts(Main(guest.GetText("/Blog/Default.aspx?CategoryId=1&Tag=" + tag + "&PageIndex=2"))));

            // Nickname, Tag and Title together; their words joined make the page title.
            string both = guest.GetText("/Blog/Default.aspx?Nickname=admin&Tag=" + tag + "&Title=List");
            // The words join in the order Nickname, Tag, Title. All eleven posts match, and the
            // first page still holds ten of them.
            Assert.Contains("<title>admin" + tag + "List - ", both);
            Assert.Equal(10, Posts(Main(both)));
            // An unknown nickname combined with the tag gives ContentNotFound instead of an empty
            // list.
            Assert.Equal("ContentNotFound", Heading(guest.GetText("/Blog/Default.aspx?Tag=" + tag + "&Nickname=" + Site.NewName("nobody"))));
        }

        [Fact]
        public void SearchShowsItsFormAndResults()
        {
            string title = Site.NewName("Find");
            NewPost(site.Member(), title, "");
            Client guest = site.NewClient();

            // The search page shows both inputs and the matching post's title as link text; a
            // title with no match gives ContentNotFound.
            string found = Main(guest.GetText("/Blog/Search.aspx?Title=" + title));
            Assert.Contains("<input name=\"Title\">", found);
            Assert.Contains("<input name=\"Tag\">", found);
            Assert.Contains(">" + title + "</a>", found);
            Assert.Equal("ContentNotFound", Heading(guest.GetText("/Blog/Search.aspx?Title=" + Site.NewName("none"))));
        }

        [Fact]
        public void PostModeDecidesWhoMayReadIt()
        {
            Client author = site.Member();
            string tag = Site.NewName("md");
            var ids = new Dictionary<string, int>();
            foreach (string mode in new[] { "Public", "Member", "Private", "Draft", "Hidden" })
                ids[mode] = NewPost(author, Site.NewName(mode), tag, mode);
            Client guest = site.NewClient(), member = site.NewMember(out _);

            // Lists: guests see Public and Member posts, signed-in readers every mode.
            Assert.Equal(2, Posts(Main(guest.GetText("/Blog/Default.aspx?Tag=" + tag))));
            Assert.Equal(5, Posts(Main(member.GetText("/Blog/Default.aspx?Tag=" + tag))));

            // A guest reads Public posts but not Member ones. Another member reads Member posts
            // but gets AuthenticationRequest for Private and Draft posts. Hidden posts give a
            // guest AccessDenied and give another member the Chinese hidden-post message. The
            // author reads every mode.
            Assert.StartsWith("Public", Read(guest, ids["Public"]));
            Assert.Equal("AuthenticationRequest", Read(guest, ids["Member"]));
            Assert.StartsWith("Member", Read(member, ids["Member"]));
            Assert.Equal("AuthenticationRequest", Read(member, ids["Private"]));
            Assert.Equal("AuthenticationRequest", Read(member, ids["Draft"]));
            Assert.Equal("AccessDenied", Read(guest, ids["Hidden"]));
            Assert.Contains("隐藏日志仅允许作者查看.", member.GetText("/Blog/Blog.aspx?Id=" + ids["Hidden"]));
            foreach (string mode in ids.Keys)
                Assert.StartsWith(mode, Read(author, ids[mode]));
        }

        [Fact]
        public void PostPageCountsHitsAndListsRelatedPosts()
        {
            Client author = site.Member();
            string tag = Site.NewName("rl"), title = Site.NewName("First");
            int first = NewPost(author, title, tag), second = NewPost(author, Site.NewName("Second"), tag);
            Client guest = site.NewClient();

            string page = Main(guest.GetText("/Blog/Blog.aspx?Id=" + first));
            Assert.Equal(title, Heading(page));
            Assert.Contains("Body of " + title, page);
            // Each view counts a hit: the first view shows "hits 1," and the second "hits 2,". The
            // second post shares the tag, so it appears in the related list.
            Assert.Contains("hits 1,", page);
            Assert.Contains("<li><a href=\"/Blog/Blog.aspx?Id=" + second + "\">", page);
            Assert.Contains("hits 2,", guest.GetText("/Blog/Blog.aspx?Id=" + first));
            Assert.Equal("ContentNotFound", Heading(guest.GetText("/Blog/Blog.aspx?Id=999999")));
        }

        [Fact]
        public void CommentIsStoredCountedAndDeleted()
        {
            Client author = site.Member();
            int id = NewPost(author, Site.NewName("Talk"), "");
            string url = "/Blog/Blog.aspx?Id=" + id, words = Site.NewName("Nice");
            Client guest = site.NewClient();
            Assert.Contains("<form method=\"post\" action=\"/Blog/Blog.aspx?Action=Update\">", guest.GetText(url));

            // The comment is posted with the post page as Referer, and the reply is a 302 back to
            // that full URL. With Saveable=true, the nickname comes back as a Nickname cookie.
            HttpResponseMessage sent = Send(guest, url, "/Blog/Blog.aspx?Action=Update",
                "BlogId", id.ToString(), "Content", "[b]" + words + "[/b] here", "Nickname", "Reader", "Saveable", "true");
            Assert.Equal(HttpStatusCode.Found, sent.StatusCode);
            Assert.Equal(site.Url(url), sent.Headers.Location.ToString());
            Assert.Equal("Reader", guest.Cookies.GetCookies(new Uri(site.Url("/")))["Nickname"].Value);
            string page = guest.GetText(url);
            // [b]...[/b] is rendered as <b> in the main column. Elsewhere on the page, the comment
            // appears as "Reader: " followed by its text without the markup.
            Assert.Contains("<b>" + words + "</b> here", Main(page));
            Assert.Contains("comments 1.", Main(page));
            Assert.Contains("Reader: " + words + " here", page);
            // Guests get no delete links.
            Assert.DoesNotContain("CommentId=", page);

            // Only the author's page carries a delete link with the CommentId. A guest using it
            // gets AuthenticationRequest; the author gets a 302, after which the comment text and
            // the count are gone.
            string commentId = Regex.Match(author.GetText(url), "Action=Delete&amp;CommentId=(\\d+)").Groups[1].Value;
            Assert.Equal("AuthenticationRequest", Heading(guest.GetText("/Blog/Blog.aspx?Action=Delete&CommentId=" + commentId)));
            Assert.Equal(HttpStatusCode.Found, Send(author, url, "/Blog/Blog.aspx?Action=Delete&CommentId=" + commentId).StatusCode);
            page = guest.GetText(url);
            Assert.DoesNotContain(words, page);
            Assert.Contains("comments 0.", page);
        }

        [Fact]
        public void EmptyOrQuoteOnlyCommentIsRefused()
        {
            int id = NewPost(site.Member(), Site.NewName("Quiet"), "");
            Client guest = site.NewClient();

            // An empty Content and one that is only a [quote] block are both refused with
            // CommentNoContent. The quote case also shows a Chinese message, and the count stays
            // at 0.
            Assert.Equal("CommentNoContent", Heading(Client.Body(guest.Post("/Blog/Blog.aspx?Action=Update", "BlogId", id.ToString(), "Content", ""))));
            string quoted = Client.Body(guest.Post("/Blog/Blog.aspx?Action=Update", "BlogId", id.ToString(), "Content", "[quote]what someone else said[/quote]"));
            Assert.Equal("CommentNoContent", Heading(quoted));
            Assert.Contains("光引用别人的也不行呀", quoted);
            Assert.Contains("comments 0.", guest.GetText("/Blog/Blog.aspx?Id=" + id));
        }

        [Fact]
        public void TagsAndTagCloudLinkEveryTagByItsCount()
        {
            Client author = site.Member();
            string twice = Site.NewName("tw"), once = Site.NewName("on");
            // One tag goes on two posts and the other on one post, so the tag list shows (2) and
            // (1).
            NewPost(author, Site.NewName("Tagged"), twice + "," + once);
            NewPost(author, Site.NewName("Tagged"), twice);
            Client guest = site.NewClient();

            string tags = guest.GetText("/Blog/Tags.aspx");
            Assert.Contains("<a href=\"/Blog/Default.aspx?Tag=" + twice + "\">" + twice + "</a> (2)", tags);
            Assert.Contains("<a href=\"/Blog/Default.aspx?Tag=" + once + "\">" + once + "</a> (1)", tags);
            string cloud = guest.GetText("/Blog/TagCloud.aspx");
            // Reads the font-size percentage from a tag's link in the cloud; the tag used twice
            // must be drawn larger.
            Func<string, int> size = t => int.Parse(Regex.Match(cloud, "Tag=" + t + "\" style=\"font-size:(\\d+)%").Groups[1].Value);
            Assert.True(size(twice) > size(once));
        }

        [Fact]
        public void FeedIsRssOfTheLatestPostsWithCategories()
        {
            string title = Site.NewName("Feed");
            NewPost(site.Member(), title, "");

            HttpResponseMessage response = site.NewClient().Get("/Feed.aspx");
            Assert.Equal("text/xml", response.Content.Headers.ContentType.MediaType);
            XElement rss = XDocument.Parse(Client.Body(response)).Root;
            Assert.Equal("2.0", (string)rss.Attribute("version"));
            // Single fails if the title appears in no item or in several. The item's category
            // holds the category name, not its Id.
            XElement item = rss.Element("channel").Elements("item").Single(i => (string)i.Element("title") == title);
            Assert.Equal("General", (string)item.Element("category"));
        }

        [Fact]
        public void SitePageShowsRefusesOrRedirectsByItsMode()
        {
            Client admin = site.Admin();
            string name = Site.NewName("p");
            // Each row gives the name suffix, the Mode and the Url: m is Manual without a Url, c
            // is Close, l is Link to an absolute address, a is Auto to a site path, and u is
            // Manual with a Url. Each save answers 302.
            foreach (string[] page in new[] { new[] { "m", "Manual", "" }, new[] { "c", "Close", "" }, new[] { "l", "Link", "http://example.org/" + name },
                new[] { "a", "Auto", "/Blog/Tags.aspx" }, new[] { "u", "Manual", "/Blog/Tags.aspx" } })
                Assert.Equal(HttpStatusCode.Found, admin.Post("/Manage/SitePage.aspx?Action=Edit",
                    "Name", name + page[0], "Title", "T" + name, "Html", "<p>Html of " + name + page[0] + "</p>", "Url", page[2], "Mode", page[1]).StatusCode);
            Client guest = site.NewClient();

            // Manual pages show their Html whether looked up by Name or by Id, even when a Url is
            // set, as with the u page.
            Assert.Contains("<p>Html of " + name + "m</p>", Main(guest.GetText("/Site.aspx?Name=" + name + "m")));
            Assert.Contains("<p>Html of " + name + "m</p>", Main(guest.GetText("/Site.aspx?Id=" + PageId(admin, name + "m"))));
            Assert.Contains("<p>Html of " + name + "u</p>", Main(guest.GetText("/Site.aspx?Name=" + name + "u")));
            // A closed page answers AccessDenied with a Chinese message.
            string closed = guest.GetText("/Site.aspx?Name=" + name + "c");
            Assert.Equal("AccessDenied", Heading(closed));
            Assert.Contains("您所查看的页面已经关闭", closed);
            // Link and Auto pages redirect to their Url, given back exactly as stored.
            Assert.Equal("http://example.org/" + name, guest.Get("/Site.aspx?Name=" + name + "l").Headers.Location.ToString());
            Assert.Equal("/Blog/Tags.aspx", guest.Get("/Site.aspx?Name=" + name + "a").Headers.Location.ToString());
            Assert.Equal("ContentNotFound", Heading(guest.GetText("/Site.aspx?Id=999999")));
        }

        [Theory]
        [InlineData("/FileNotFound.aspx", "Page not found")]
        [InlineData("/GenericError.aspx", "Error")]
        [InlineData("/NoAccess.aspx", "No access")]
        [InlineData("/Plus/GuestBook.aspx", "OperateDenied")]
        public void FixedPageShowsItsView(string path, string heading)
        {
            // The guest book page also shows a Chinese message saying it is closed.
            string html = site.NewClient().GetText(path);
            Assert.Equal(heading, Heading(html));
            if (path.StartsWith("/Plus")) Assert.Contains("留言功能已关闭.", html);
        }

        [Fact]
        public void ClosedSiteShowsItsReasonOnFrontPages()
        {
            Client admin = site.Admin(), guest = site.NewClient();
            string reason = Site.NewName("Closed for ");
            // The site is closed with a reason that contains the generated name, so the reason can
            // be found on each page.
            Assert.Equal(HttpStatusCode.OK, admin.Post("/Manage/SiteSetting.aspx?Channel=System", "IsClose", "true", "CloseReason", reason).StatusCode);
            try
            {
                // Even the feed and the NoAccess page render the closed page with its reason.
                foreach (string path in new[] { "/Default.aspx", "/Blog/Blog.aspx?Id=1", "/Blog/Tags.aspx", "/Feed.aspx", "/Site.aspx?Id=1", "/NoAccess.aspx" })
                {
                    string html = guest.GetText(path);
                    Assert.Equal("WebSiteIsClosed", Heading(html));
                    Assert.Contains(reason, html);
                }
            }
            finally
            {
                // This reopens the site even when an assertion fails; the check after it confirms
                // the front page is normal again.
                admin.Post("/Manage/SiteSetting.aspx?Channel=System", "IsClose", "false");
            }
            Assert.NotEqual("WebSiteIsClosed", Heading(guest.GetText("/Default.aspx")));
        }

        private static string Main(string html)
        {
            // Keeps the page from the main column's div onward. If the div is absent, IndexOf
            // returns -1 and Substring throws ArgumentOutOfRangeException, which fails the test.
            return html.Substring(html.IndexOf("<div id=\"main\">", StringComparison.Ordinal));
        }

        /// <summary>The first heading of the main column: the message type, or the post's title.</summary>
        private static string Heading(string html)
        {
            // When there is no h2 in the main column, the failed match's group value is "", so the
            // result is an empty string.
            return Regex.Match(Main(html), "<h2>([^<]*)</h2>").Groups[1].Value;
        }

        private static int Posts(string main)
        {
            // Counts only post headings that link to Blog.aspx, so other links in the column are
            // ignored.
            return Regex.Matches(main, "<h3><a href=\"/Blog/Blog.aspx").Count;
        }

        private static string Read(Client reader, int id)
        {
            return Heading(reader.GetText("/Blog/Blog.aspx?Id=" + id));
        }

        /// <summary>Writes a post through /Blog/Edit.aspx and finds its Id through the author's title search.</summary>
        private static int NewPost(Client author, string title, string tags, string mode = "Public")
        {
            // Saves with IsComment on and Mode defaulting to Public. The Id is then taken from the
            // link whose text is exactly the title; if none matches, int.Parse("") throws
            // FormatException.
            Assert.Contains("DataSaveSuccess", Client.Body(author.Post("/Blog/Edit.aspx", "Title", title, "CategoryId", "1",
                "Content", "Body of " + title, "Summary", "Summary of " + title, "Tags", tags, "Mode", mode, "IsComment", "true")));
            return int.Parse(Regex.Match(Main(author.GetText("/Blog/Default.aspx?Title=" + title)), "Id=(\\d+)\">" + title + "<").Groups[1].Value);
        }

        private static string PageId(Client admin, string name)
        {
            // Scans management list pages 1 to 49 for a link containing Name=name followed by an
            // Id, and returns "0" when none is found.
            for (int i = 1; i < 50; i++)
            {
                Match m = Regex.Match(admin.GetText("/Manage/SitePage.aspx?PageIndex=" + i), "Name=" + name + "\".*?Id=(\\d+)");
                if (m.Success) return m.Groups[1].Value;
            }
            return "0";
        }

        /// <summary>A request sent from the page at referer (GET, or a form post when fields are given).</summary>
        private HttpResponseMessage Send(Client client, string referer, string path, params string[] fields)
        {
            // Uses POST when any fields are given and GET otherwise; the Referer is the full URL
            // of the referer path.
            var request = new HttpRequestMessage(fields.Length > 0 ? HttpMethod.Post : HttpMethod.Get, site.Url(path));
            request.Headers.Referrer = new Uri(site.Url(referer));
            if (fields.Length > 0)
            {
                // An empty __VIEWSTATE goes first, then the fields are read in name/value pairs.
                // With an odd count, the last name has no value and is skipped.
                var form = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("__VIEWSTATE", "") };
                for (int i = 0; i + 1 < fields.Length; i += 2)
                    form.Add(new KeyValuePair<string, string>(fields[i], fields[i + 1]));
                request.Content = new FormUrlEncodedContent(form);
            }
            return client.Send(request);
        }
    }
}
