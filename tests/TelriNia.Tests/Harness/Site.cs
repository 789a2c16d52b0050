using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using Mono.Data.Sqlite;
using Xunit;

namespace TelriNia.Tests.Harness
{
    /// <summary>
    /// Starts a copy of the site as the README's start command does, on a free loopback port,
    /// with a fresh database, its own run folder and the captcha module of this assembly.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string SiteDir, RunDir;
        public readonly int Port;

        public Site()
        {
            string dir = Path.Combine(Path.GetTempPath(), "telrinia-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            SiteDir = Path.Combine(dir, "site");
            RunDir = Path.Combine(dir, "run");
            Directory.CreateDirectory(RunDir);
            // Owner-only, as a checkout in a home folder is: the site must serve from there too.
            Process.Start("chmod", "700 " + dir).WaitForExit();
            Copy(Path.Combine(Root, "site"), SiteDir);
            File.Delete(Path.Combine(SiteDir, "App_Data/TelriNia.db"));
            foreach (string sub in new[] { "Cache", "Upload", "App_Data/Backup" })
                if (Directory.Exists(Path.Combine(SiteDir, sub))) Directory.Delete(Path.Combine(SiteDir, sub), true);
            string asm = typeof(Site).Assembly.Location;
            File.Copy(asm, Path.Combine(SiteDir, "bin", Path.GetFileName(asm)), true);
            string config = Path.Combine(SiteDir, "Web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("<httpModules>",
                "<httpModules><add name=\"CaptchaPeek\" type=\"TelriNia.Tests.Harness.CaptchaPeekModule, TelriNia.Tests\"/>"));
            Port = FreePort();
            Run("start", Port.ToString());
        }

        public string Url(string path)
        {
            return "http://127.0.0.1:" + Port + path;
        }

        /// <summary>Runs sql (parameters @p0, @p1, …) on this site's database; the first value.</summary>
        public object Db(string sql, params object[] args)
        {
            return Query(Path.Combine(SiteDir, "App_Data/TelriNia.db"), sql, args);
        }

        /// <summary>Runs sql (parameters @p0, @p1, …) on the SQLite file; the first value.</summary>
        public static object Query(string file, string sql, params object[] args)
        {
            using (var connection = new SqliteConnection("Data Source=" + file))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < args.Length; i++) command.Parameters.AddWithValue("@p" + i, args[i]);
                    return command.ExecuteScalar();
                }
            }
        }

        public long Count(string sql, params object[] args)
        {
            return Convert.ToInt64(Db(sql, args));
        }

        /// <summary>A new visitor: its own cookies, redirects not followed.</summary>
        public Client NewClient()
        {
            return new Client(this);
        }

        /// <summary>A name no other test uses: the prefix and eight hex digits.</summary>
        public static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>Runs /Tools/Install.aspx (writes the cache files, recounts categories); the test classes run it before each test.</summary>
        public void Install()
        {
            NewClient().Get("/Tools/Install.aspx");
        }

        /// <summary>A new visitor signed in to /Manage.</summary>
        public Client Admin(string name = "admin", string password = "admin888")
        {
            Client client = NewClient();
            Assert.Equal("/Manage/Default.aspx", Client.Location(client.AdminLogin(name, password)));
            return client;
        }

        /// <summary>A new visitor signed in as a member.</summary>
        public Client Member(string name = "admin", string password = "admin888")
        {
            Client client = NewClient();
            Assert.Contains("<h2>UserLoginSucceed</h2>", client.Login(name, password));
            return client;
        }

        /// <summary>A member registered through the front form (password secret1) and signed in.</summary>
        public Client NewMember(out string name)
        {
            name = NewName("mb");
            Client client = NewClient();
            Assert.Contains("<h2>RegisterSuccess</h2>", Client.Body(client.Register(name, name + "@mail.test", "secret1", "secret1")));
            Assert.Contains("<h2>UserLoginSucceed</h2>", client.Login(name, "secret1"));
            return client;
        }

        public void Dispose()
        {
            Run("stop", Port.ToString());
        }

        private void Run(string verb, string port)
        {
            var psi = new ProcessStartInfo("bash", Path.Combine(Root, "run.sh") + " " + verb + " " + port)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            psi.EnvironmentVariables["SITE_DIR"] = SiteDir;
            psi.EnvironmentVariables["RUN_DIR"] = RunDir;
            psi.EnvironmentVariables["NO_BUILD"] = "1";
            using (Process p = Process.Start(psi))
            {
                string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("run.sh " + verb + " failed: " + output);
            }
        }

        private static int FreePort()
        {
            var random = new Random();
            while (true)
            {
                int port = random.Next(20000, 40000);
                if (IsFree(port) && IsFree(port + 1000)) return port;
            }
        }

        private static bool IsFree(int port)
        {
            try
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                listener.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from))
                Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "run.sh"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    [CollectionDefinition("Site")]
    public class SiteCollection : ICollectionFixture<Site>
    {
    }

    /// <summary>An HTTP client with its own cookies that does not follow redirects.</summary>
    public class Client
    {
        private readonly Site site;
        private readonly HttpClient http;
        public readonly CookieContainer Cookies = new CookieContainer();

        public Client(Site site)
        {
            this.site = site;
            http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false });
        }

        public HttpResponseMessage Get(string path)
        {
            return http.GetAsync(site.Url(path)).Result;
        }

        public string GetText(string path)
        {
            return Get(path).Content.ReadAsStringAsync().Result;
        }

        public HttpResponseMessage Post(string path, params string[] fields)
        {
            var form = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            form.Add(new System.Collections.Generic.KeyValuePair<string, string>("__VIEWSTATE", ""));
            for (int i = 0; i + 1 < fields.Length; i += 2)
                form.Add(new System.Collections.Generic.KeyValuePair<string, string>(fields[i], fields[i + 1]));
            return http.PostAsync(site.Url(path), new FormUrlEncodedContent(form)).Result;
        }

        public HttpResponseMessage Send(HttpRequestMessage request)
        {
            return http.SendAsync(request).Result;
        }

        /// <summary>Posts one file as the form field fileUpload.</summary>
        public HttpResponseMessage PostFile(string path, string fileName, byte[] data)
        {
            var form = new MultipartFormDataContent();
            form.Add(new StringContent(""), "__VIEWSTATE");
            form.Add(new ByteArrayContent(data), "fileUpload", fileName);
            return Send(new HttpRequestMessage(HttpMethod.Post, site.Url(path)) { Content = form });
        }

        /// <summary>Posts the /Manage sign-in form with the captcha code, or with code when given.</summary>
        public HttpResponseMessage AdminLogin(string name, string password, string code = null)
        {
            string captcha = Captcha();
            return Post("/Manage/Login.aspx", "UserName", name, "Password", password, "verifyCode_adminLogin", code ?? captcha);
        }

        /// <summary>Posts the member sign-in form; the page it answers.</summary>
        public string Login(string name, string password)
        {
            return Body(Post("/User/Login.aspx", "UserName", name, "Password", password, "verifyCode_login", Captcha()));
        }

        /// <summary>Posts the registration form (nickname "N" + name, sex Male) with the captcha code, or with code when given.</summary>
        public HttpResponseMessage Register(string name, string email, string password, string rePassword, string code = null)
        {
            return Post("/User/Register.aspx", "UserName", name, "Nickname", "N" + name, "Email", email,
                "Password", password, "RePassword", rePassword, "Sex", "Male", "ValidCode", code ?? Captcha());
        }

        /// <summary>Loads the captcha image and reads its code as a person reads the picture.</summary>
        public string Captcha()
        {
            HttpResponseMessage response = Get("/ValidCode.aspx");
            return string.Join("", response.Headers.GetValues(CaptchaPeekModule.Header));
        }

        public static string Body(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public static Stream Stream(HttpResponseMessage response)
        {
            return response.Content.ReadAsStreamAsync().Result;
        }

        /// <summary>The target of a 302 answer, without a trailing '?'.</summary>
        public static string Location(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            return response.Headers.Location.OriginalString.TrimEnd('?');
        }
    }
}
