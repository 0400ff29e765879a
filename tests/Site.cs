/*
 * Drives the running site over HTTP for the tests and reads the site's files from disk. Each Site
 * owns a cookie container and an HttpClient that sends Accept-Language and gzip Accept-Encoding
 * and does not follow redirects. Send, Get and Post block on the async calls, and Text undoes gzip
 * because the handler is not set to decompress. The static members find the source folder by
 * walking up from the test binaries, then read the connection string and the site's log file from
 * there.
 */
namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// A visitor of the running site (SITE_URL, by default http://127.0.0.1:8080/), with its own cookies.
    /// </summary>
    public class Site {
        /// <summary>
        /// This is read once when the class loads, so changing SITE_URL later in a run has no
        /// effect.
        /// </summary>
        public static readonly Uri BaseUrl = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");

        private readonly CookieContainer _cookies = new CookieContainer();
        private readonly HttpClient _client;

        public Site(string language = "en-US") {
            // With AllowAutoRedirect off, tests see 302 answers and their Location headers instead
            // of the target page.
            _client = new HttpClient(new HttpClientHandler { CookieContainer = _cookies, AllowAutoRedirect = false }) { BaseAddress = BaseUrl };
            _client.DefaultRequestHeaders.Add("Accept-Language", language);
            // Gzip is asked for, but the handler is not set to decompress, so bodies may arrive
            // compressed and must be read through Text.
            _client.DefaultRequestHeaders.Add("Accept-Encoding", "gzip");
        }

        /// <summary>
        /// The folder of the site's files.
        /// </summary>
        public static string SourcePath {
            get {
                DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Walks up one folder at a time from the test assembly's base folder until one
                // holds src/Web.config.
                while (!File.Exists(Path.Combine(dir.FullName, "src", "Web.config")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "src");
            }
        }

        public static string ConnectionString {
            get {
                // Takes the first add element under connectionStrings; if there is none, First
                // throws.
                return XDocument.Load(Path.Combine(SourcePath, "Web.config")).Descendants("connectionStrings")
                    .Elements("add").First().Attribute("connectionString").Value;
            }
        }

        public Site WithCookie(string name, string value) {
            // The cookie is added for BaseUrl so it is sent with every later request this instance
            // makes to the site.
            _cookies.Add(BaseUrl, new Cookie(name, value));
            return this;
        }

        public string GetCookie(string name) {
            Cookie cookie = _cookies.GetCookies(BaseUrl)[name];
            return cookie == null ? null : cookie.Value;
        }

        public HttpResponseMessage Send(string path, HttpContent content = null) {
            // .Result blocks until the answer arrives. A null content means GET, and anything else
            // is POSTed.
            return content == null ? _client.GetAsync(path).Result : _client.PostAsync(path, content).Result;
        }

        public string Get(string path) {
            return Text(Send(path));
        }

        public string Post(string path, IDictionary<string, string> form) {
            return Text(Send(path, new FormUrlEncodedContent(form)));
        }

        /// <summary>
        /// The answer's text, unzipped where it comes gzipped.
        /// </summary>
        public static string Text(HttpResponseMessage response) {
            Stream body = response.Content.ReadAsStreamAsync().Result;
            // Only a gzip Content-Encoding triggers decompression; a body with any other encoding
            // is read as it is.
            if (response.Content.Headers.ContentEncoding.Any(e => e.Equals("gzip", StringComparison.OrdinalIgnoreCase)))
                body = new GZipStream(body, CompressionMode.Decompress);
            return new StreamReader(body).ReadToEnd();
        }

        /// <summary>
        /// The captions of a table's header cells, in their order.
        /// </summary>
        public static string[] Headers(string html) {
            // Matches only header cells with no nested tags, so a th with markup inside is left
            // out of the array.
            return Regex.Matches(html, "<th[^>]*>([^<]*)</th>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        public static string Log() {
            // FileShare.ReadWrite lets the log open while the site still has it open for writing.
            using (FileStream stream = new FileStream(Path.Combine(SourcePath, "App_Data", "site.log"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return new StreamReader(stream).ReadToEnd();
        }
    }
}
