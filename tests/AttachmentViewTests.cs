/*
 * Requests the attachment page through the Site helper and checks the HTML it returns: the grid's
 * header captions, its cells with their widths and encoded text, the file-type icons, the links
 * for a stored file and for a web address, the print link and the focusable rows. A second test
 * fetches the page in print, compact and right-to-left settings and for another document. A theory
 * checks how UriUtility.Validate completes addresses that lack a scheme.
 */
namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using SelraNia.Common.Utilities;

    using Xunit;

    #endregion

    public class AttachmentViewTests {
        [Fact]
        public void AttachmentView_ShowsTheDocumentsAttachmentsWithIconsAndLinks() {
            string html = new Site().Get("AttachmentView.aspx?DocID=1&UserID=1");

            // The first caption is a single space, and "File name" is expected twice, in display
            // order.
            Assert.Equal(new[] { " ", "Column", "Note", "File name", "Type", "File name" }, Site.Headers(html));
            Assert.Contains("<td style=\"width:15%;\">Report</td><td align=\"left\" style=\"width:20%;\">Final version</td>", html);
            // The note text holds <, > and &, so this checks that the cell text is HTML-encoded
            // exactly once.
            Assert.Contains("<td align=\"left\" style=\"width:20%;\">Guidelines &lt;draft&gt; &amp; notes</td>", html);
            Assert.Contains("<img src=\"images/FileTypes/pdf.png\" />", html);
            // report.pdf gets the pdf icon; the other attachment, a web address, is expected to
            // show unknown.png.
            Assert.Contains("<img src=\"images/FileTypes/unknown.png\" />", html);
            // A file opens the attachment page, a link its own address, completed with http://
            Assert.Contains("<a href=\"../Attachment.aspx?accountID=1&amp;documentID=1&amp;attachmentID=1&amp;attachmentName=report.pdf\" name=\"attachmentUrl0\" target=\"new\">report.pdf</a>", html);
            Assert.Contains("<a href=\"http://www.example.com/guidelines\" name=\"attachmentUrl1\" target=\"new\">www.example.com/guidelines</a>", html);
            // The print link repeats the page's own query and appends print=1; in the HTML each &
            // is written as &amp;.
            Assert.Contains("href=\"AttachmentView.aspx?DocID=1&amp;UserID=1&amp;print=1\"", html);
            // The grid stub writes tabindex="0" on a row only when
            // SettingsBehavior.AllowFocusedRow is set, so this proves the grid turns focused rows
            // on outside print mode.
            Assert.Contains("<tr tabindex=\"0\">", html);
        }

        [Fact]
        public void AttachmentView_FollowsPrintCompactAndRightToLeftModes() {
            // In print mode the printable-version link is gone, a Print label appears in its place
            // and no row is focusable.
            string print = new Site().Get("AttachmentView.aspx?DocID=1&print=1&compact=1");
            Assert.DoesNotContain("hlPrintableVersion", print);
            Assert.Contains("<span id=\"lblPrint\">Print</span>", print);
            Assert.DoesNotContain("tabindex", print);

            // Compact mode without print is expected to drop the header block.
            Assert.DoesNotContain("divHeader", new Site().Get("AttachmentView.aspx?DocID=1&compact=1"));
            Assert.Contains("DIR=\"RTL\"", new Site("he").Get("AttachmentView.aspx?DocID=1"));
            // Document 5 yields the same header row as document 1, so the columns don't depend on
            // which attachments a document has.
            Assert.Equal(new[] { " ", "Column", "Note", "File name", "Type", "File name" }, Site.Headers(new Site().Get("AttachmentView.aspx?DocID=5")));
        }

        [Theory]
        [InlineData("www.example.com/a", "http://www.example.com/a")]
        [InlineData(@"C:\docs\a.pdf", @"file://C:\docs\a.pdf")]
        [InlineData("../Attachment.aspx?accountID=1", "../Attachment.aspx?accountID=1")]
        [InlineData("https://example.com/a", "https://example.com/a")]
        public void UriUtility_Validate_CompletesAddressesWithoutScheme(string url, string expected) {
            Assert.True(UriUtility.Validate(ref url, true, true));
            Assert.Equal(expected, url);
        }
    }
}
