/*
 * At the start of each request, records the start time and the process memory. For URLs containing
 * ".aspx", it also wraps the response filter in a gzip or deflate stream chosen from
 * Accept-Encoding. At the end of each request, it adds a RequestTime header with the elapsed
 * seconds, measured from the start time kept in an instance field.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web;

namespace TelriNia.Core.HttpModule
{
    public class HttpCompressionModule : IHttpModule
    {
        /// <summary>
        /// Set in context_BeginRequest and read in context_EndRequest.
        /// </summary>
        private DateTime beginTime;
        private double memory;
        public HttpCompressionModule()
        {
        }

        #region IHttpModule Members

        public void Dispose()
        {
            return;
        }

        public void Init(HttpApplication context)
        {
            context.BeginRequest += new EventHandler(context_BeginRequest);
            context.EndRequest += new EventHandler(context_EndRequest);
        }

        #endregion

        private void context_BeginRequest(object sender, EventArgs e)
        {
            beginTime = DateTime.Now;
            // Integer division gives whole megabytes before the conversion to double. Example:
            // 157,286,400 bytes becomes 150, then 15000, then 150.0.
            memory = Environment.WorkingSet / 1024 / 1024 * 100 / 100.0;
            HttpApplication httpApplication = (HttpApplication)sender;
            // The URL is lowercased, so ".ASPX" also matches; the test covers the whole URL, query
            // string included.
            string url = HttpContext.Current.Request.Url.ToString().ToLower();
            if (!url.Contains(".aspx"))
                return;
            string encodings = httpApplication.Request.Headers.Get("Accept-Encoding");

            if (encodings == null)
                return;
            // The current filter becomes the inner stream, so the compressed output still passes
            // through any filter already set.
            Stream stream = httpApplication.Response.Filter;
            encodings = encodings.ToLower();
            // This is a plain substring test: gzip is chosen whenever it appears, deflate only
            // otherwise, and quality values are not parsed.
            if (encodings.Contains("gzip"))
            {
                httpApplication.Response.Filter = new GZipStream(stream, CompressionMode.Compress);
                httpApplication.Response.AppendHeader("Content-Encoding", "gzip");
            }
            else if (encodings.Contains("deflate"))
            {
                httpApplication.Response.Filter = new DeflateStream(stream, CompressionMode.Compress);
                httpApplication.Response.AppendHeader("Content-Encoding", "deflate");
            }
        }

        private void context_EndRequest(object sender, EventArgs e)
        {
            TimeSpan span = DateTime.Now - beginTime;
            // Only minutes, seconds and milliseconds are summed. Example: 1 minute and 2.5 seconds
            // gives 62.5.
            double second = ((span.Minutes * 60) + span.Seconds + (span.Milliseconds / 1000.0));
            HttpApplication httpApplication = (HttpApplication)sender;
            httpApplication.Response.AppendHeader("RequestTime", second.ToString());
        }
        private MemoryStream GetFitler(Stream baseStream)
        {
            byte[] buffer = new byte[baseStream.Length];
            baseStream.Write(buffer, 0, (int)baseStream.Length);
            string text = Encoding.GetEncoding("gb2312").GetString(buffer);
            text = text.Replace("    ", "").Replace("  ", " ");
            byte[] dest = Encoding.GetEncoding("gb2312").GetBytes(text);
            return new MemoryStream(dest);
        }
    }
}
