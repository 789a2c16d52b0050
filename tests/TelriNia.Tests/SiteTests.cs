/*
 * Checks the site's shared machinery with one Client per test instance: installation and its cache
 * files, the layout around each view, how errors and missing pages are routed, gzip replies, a
 * plain test page, the captcha images and the user-name validator. Pages are matched by their text
 * and by MainPost, which only asks that the main column open with a post heading.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using TelriNia.Tests.Harness;
using Xunit;

namespace TelriNia.Tests
{
    /// <summary>The site pipeline end to end: install, layout, error pages, compression, captcha.</summary>
    [Collection("Site")]
    public class SiteTests
    {
        /// <summary>
        /// These are the five files the first test deletes and expects Install.aspx to write back
        /// into Cache.
        /// </summary>
        private static readonly string[] CacheFiles = { "BlogHotRank.xml", "BlogCommentLastRank.xml", "Links.xml", "WebSite.config", "BlogCategorys.xml" };
        // Newest posts first (other tests add posts, so the seeded welcome post may be on a later page).
        private const string MainPost = "<div id=\"main\">\\s*<div>\\s*<h3><a href=\"/Blog/Blog.aspx\\?Id=\\d+\">";
        private readonly Site site;
        private readonly Client client;

        /// <summary>
        /// Each test gets its own client, and Install runs before each test.
        /// </summary>
        public SiteTests(Site site)
        {
            this.site = site;
            client = site.NewClient();
            site.Install();
        }

        [Fact]
        public void Install_WritesCacheFiles_AndFrontPageRunsWithoutThem()
        {
            string cache = Path.Combine(site.SiteDir, "Cache");
            // With the cache files gone, the front page still answers 200 with posts but lacks the
            // site title. After Install.aspx reports success, every file exists again and the
            // title returns.
            foreach (string file in CacheFiles) File.Delete(Path.Combine(cache, file));
            HttpResponseMessage before = client.Get("/");
            Assert.Equal(HttpStatusCode.OK, before.StatusCode);
            Assert.Matches(MainPost, Client.Body(before));
            Assert.DoesNotContain("CSBlog官方网站", Client.Body(before));

            Assert.Contains("站点安装成功", client.GetText("/Tools/Install.aspx"));
            foreach (string file in CacheFiles) Assert.True(File.Exists(Path.Combine(cache, file)), file);
            Assert.Contains("CSBlog官方网站", client.GetText("/"));
        }

        [Fact]
        public void Home_ShowsLatestPostsInLayoutWithSidebar()
        {
            string body = client.GetText("/");
            Assert.Contains("<h1><a href=\"/\">CSBlog官方网站_示例在线</a></h1>", body);
            Assert.Contains("<a href=\"/Blog/Tags.aspx\">", body);
            Assert.Contains("<a href=\"/Blog/Default.aspx?CategoryId=1\">General</a>", body);
            Assert.Contains("<h3>Hot posts</h3>", body);
            Assert.Contains("<h3>Latest comments</h3>", body);
            Assert.Contains("<h3>Links</h3>", body);
            Assert.Matches(MainPost, body);
        }

        [Fact]
        public void Exceptions_RenderThroughExceptionXslt_OtherErrorsReachCustomErrors()
        {
            // A missing post is not an HTTP error: the reply is 200 with ContentNotFound in the
            // title, inside the full layout including the hot-posts block.
            HttpResponseMessage missing = client.Get("/Blog/Blog.aspx?Id=999");
            Assert.Equal(HttpStatusCode.OK, missing.StatusCode);
            Assert.Contains("<title>ContentNotFound", Client.Body(missing));
            Assert.Contains("<h3>Hot posts</h3>", Client.Body(missing));

            string login = client.Login("admin", "admin888");
            Assert.Contains("<title>UserLoginSucceed", login);

            // A POST whose __VIEWSTATE cannot be read makes the page fail, and the reply is a 302
            // to GenericError.aspx instead of a message page.
            HttpResponseMessage broken = client.Send(new HttpRequestMessage(HttpMethod.Post, site.Url("/Blog/Blog.aspx?Id=1"))
            {
                Content = new StringContent("__VIEWSTATE=not-a-viewstate!", System.Text.Encoding.ASCII, "application/x-www-form-urlencoded")
            });
            Assert.Equal(HttpStatusCode.Found, broken.StatusCode);
            Assert.Contains("/GenericError.aspx", broken.Headers.Location.ToString());
            Assert.Contains("The server could not complete the request.", client.GetText("/GenericError.aspx"));
        }

        [Fact]
        public void MissingPage_ShowsFileNotFound()
        {
            HttpResponseMessage response = client.Get("/nope.aspx");
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            string location = response.Headers.Location.ToString();
            Assert.Contains("/FileNotFound.aspx", location);
            // The Location may carry more than the bare path, so the follow-up request is cut from
            // /FileNotFound.aspx onward.
            Assert.Contains("Page not found", client.GetText(location.Substring(location.IndexOf("/FileNotFound.aspx"))));
        }

        [Fact]
        public void AcceptEncodingGzip_GetsGzipBody()
        {
            var request = new HttpRequestMessage(HttpMethod.Get, site.Url("/Default.aspx"));
            // The body is gzip only when asked for; the plain request on the last line gets no
            // Content-Encoding.
            request.Headers.Add("Accept-Encoding", "gzip");
            HttpResponseMessage response = client.Send(request);
            Assert.Contains("gzip", response.Content.Headers.ContentEncoding);
            using (var gzip = new GZipStream(Client.Stream(response), CompressionMode.Decompress))
                Assert.Contains("<h3>Hot posts</h3>", new StreamReader(gzip).ReadToEnd());
            Assert.Empty(client.Get("/Default.aspx").Content.Headers.ContentEncoding);
        }

        [Fact]
        public void TestPage_PrintsYearAndMonth()
        {
            // "{0:Y}" is the year-month pattern of the current culture, so the test process and
            // the page must format dates alike.
            Assert.Equal(string.Format("{0:Y}", DateTime.Now), client.GetText("/Test/T.aspx").Trim());
        }

        [Theory]
        [InlineData("/ValidCode.aspx")]
        [InlineData("/ValidCode.ashx")]
        public void ValidCode_ReturnsPngAndKeepsCodeInSession(string path)
        {
            HttpResponseMessage response = client.Get(path);
            Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
            byte[] png = new byte[4];
            Client.Stream(response).Read(png, 0, 4);
            // The first four bytes must be the PNG signature: 0x89 followed by 'P', 'N', 'G'.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png);
            // The CaptchaPeekModule header exposes the code held for the session: exactly four
            // characters from 2-9 and A-Z.
            Assert.Matches("^[2-9A-Z]{4}$", string.Join("", response.Headers.GetValues(CaptchaPeekModule.Header)));
        }

        [Fact]
        public void Validator_AnswersWhetherUserNameExists()
        {
            Assert.Equal("True", client.GetText("/Validator.ashx?username=admin"));
            Assert.Equal("False", client.GetText("/Validator.ashx?username=" + Site.NewName("nobody")));
        }
    }
}
