/*
 * Serves HTML that LoadPage stored in session, looked up by the pageId query value. The entry is
 * removed as it is sent, so each stored page can be served only once. When nothing is stored, it
 * redirects to the url query value if that URL points to this site, and otherwise writes a short
 * message. The response is gzip-compressed when the browser accepts it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SelraNia.Web.Common;
using System.IO.Compression;

namespace SelraNia.Web.Views.Rich
{
    public partial class ShowLoadedPage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
			if (!Page.IsPostBack)
			{
                // Compresses only when the Accept-Encoding header contains "gzip". The filter is
                // wrapped in a GZipStream and the Content-Encoding header is set to match.
                if (HttpContext.Current.Response.Filter != null && (Request.Headers["Accept-Encoding"] ?? string.Empty).Contains("gzip"))
                {
                    HttpContext.Current.Response.Filter = new GZipStream(HttpContext.Current.Response.Filter, CompressionMode.Compress);
                    HttpContext.Current.Response.AddHeader("Content-Encoding", "GZIP");
                }

                string pageId = Request.QueryString["pageId"];
                if (!String.IsNullOrEmpty(pageId))
                {
                    // A missing key gives null, which counts as empty below.
                    string pageHtml = (string)Session[pageId];
                    if (string.IsNullOrEmpty(pageHtml))
                    {
                        string url = Request.QueryString["url"];
                        if (!string.IsNullOrEmpty(url) && IsLocalUrl(url))
                        {
                            Response.Redirect(url);
                        }
                        else
                        {
                            EndResponse("Page id provided has no stored content and no URL was provided in the query string.");
                        }
                    }
                    else
                    {
                        // The entry is removed before writing, so a second request with the same
                        // id falls through to the redirect or message path.
                        Session.Remove(pageId);
                        EndResponse(pageHtml);
                    }
                }
                else
                {
                    EndResponse("No page id was provided in the query string.");
                }
            }
        }

        private bool IsLocalUrl(string url)
        {
            string candidate = url.Trim();
            if (candidate.StartsWith("//") || candidate.StartsWith("/\\") || candidate.StartsWith("\\"))
            {
                return false;
            }

            Uri uri;
            if (Uri.TryCreate(candidate, UriKind.Relative, out uri))
            {
                return true;
            }

            return Uri.TryCreate(candidate, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                && string.Equals(uri.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        private void EndResponse(string html)
        {
            Response.Write(html);
            // Response.End ends the request, so nothing from the page markup is written after the
            // given text.
            Response.End();
        }
    }
}
