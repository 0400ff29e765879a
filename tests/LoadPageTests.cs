/*
 * Exercises the running site's page-loading pair over HTTP through Site. LoadPage.aspx answers a
 * key for the page it loaded, and ShowLoadPage.aspx serves that stored page once, gzipped, then
 * reports it has no stored content. The other tests check how ShowLoadPage answers a missing id
 * and an unknown id with or without a url. The last one checks that an unhandled error is both
 * answered as text and logged.
 */
namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using System;
    using System.Net;
    using System.Net.Http;

    using Xunit;

    #endregion

    public class LoadPageTests {
        /// <summary>
        /// The exact text ShowLoadPage answers when the pageId has nothing stored and no url it
        /// will follow. The tests compare it by equality, so any wording change on the site breaks
        /// them.
        /// </summary>
        private const string NoContent = "Page id provided has no stored content and no URL was provided in the query string.";

        [Fact]
        public void LoadPage_KeepsThePageThatShowLoadPageAnswersOnceGzipped() {
            Site site = new Site();
            string key = site.Get("LoadPage.aspx?url=" + Uri.EscapeDataString("AttachmentView.aspx?DocID=1&UserID=1"));
            // The key is "LoadedPage" followed by 36 characters of hex digits and hyphens, the
            // length of a hyphenated GUID.
            Assert.Matches("^LoadedPage[0-9a-f-]{36}$", key);

            HttpResponseMessage shown = site.Send("ShowLoadPage.aspx?pageId=" + key);
            Assert.Contains("gzip", string.Join(",", shown.Content.Headers.ContentEncoding), StringComparison.OrdinalIgnoreCase);
            Assert.Contains("report.pdf", Site.Text(shown));
            // A second request with the same key gets NoContent, so the first show uses up the
            // stored page.
            Assert.Equal(NoContent, site.Get("ShowLoadPage.aspx?pageId=" + key));
        }

        [Fact]
        public void ShowLoadPage_RefusesWithoutStoredContent() {
            Site site = new Site();
            Assert.Equal("No page id was provided in the query string.", site.Get("ShowLoadPage.aspx"));
            Assert.Equal(NoContent, site.Get("ShowLoadPage.aspx?pageId=LoadedPageNone"));
            // An absolute url to another host is answered with NoContent and not followed; only
            // the relative url below yields a redirect.
            Assert.Equal(NoContent, site.Get("ShowLoadPage.aspx?pageId=LoadedPageNone&url=" + Uri.EscapeDataString("http://elsewhere.example/")));

            HttpResponseMessage redirect = site.Send("ShowLoadPage.aspx?pageId=LoadedPageNone&url=AttachmentView.aspx");
            // Site's client does not follow redirects, so the 302 itself and its Location header
            // can be checked.
            Assert.Equal(HttpStatusCode.Found, redirect.StatusCode);
            Assert.EndsWith("AttachmentView.aspx", redirect.Headers.Location.ToString());
        }

        [Fact]
        public void UnhandledError_IsLoggedAndItsTextAnswered() {
            string answer = new Site().Get("LoadPage.aspx?url=Missing.aspx");
            Assert.Contains("/Missing.aspx' does not exist", answer);
            // Site.Log reads the log file under the source folder on disk, so this holds only when
            // the site writes its log there.
            Assert.Contains("FATAL Fatal error occurred.", Site.Log());
        }
    }
}
