namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using System;
    using System.Net.Http;
    using System.Text;
    using System.Web.Script.Serialization;

    using Npgsql;
    using SelraNia.Web.Views.Rich.LocalWebService;

    using Xunit;

    #endregion

    public class PreviewTests {
        private static string[] GetDocPreview(string docID, bool webSource) {
            // Braces are doubled because string.Format treats single ones as placeholders.
            // webSource is lowercased because bool.ToString gives "True" or "False", which is not
            // JSON.
            string request = string.Format("{{\"userIDString\":\"1\",\"docIDString\":\"{0}\",\"redirectUrl\":\"\",\"webSource\":{1}}}",
                docID, webSource.ToString().ToLower());
            HttpResponseMessage response = new Site().Send("LocalWebService/Service1.asmx/GetDocPreview",
                new StringContent(request, Encoding.UTF8, "application/json"));
            // The service's JSON answer wraps its result in a "d" member, which DocPreviewAnswer
            // mirrors so JavaScriptSerializer can bind it.
            return new JavaScriptSerializer().Deserialize<DocPreviewAnswer>(Site.Text(response)).d;
        }

        /// <summary>
        /// The property must stay named "d" exactly to match the JSON member it is filled from.
        /// </summary>
        private class DocPreviewAnswer {
            public string[] d { get; set; }
        }

        [Fact]
        public void GetDocPreview_AnswersTheSubjectAndThePreviewWithWebLinks() {
            string[] answer = GetDocPreview("1", true);

            Assert.Equal("Quarterly report", answer[0]);
            Assert.Contains("<a target=\"_blank\"href=\"http://www.example.com/board\">Board site</a>", answer[1]);
            Assert.Contains("<a href=\"..\\Attachment.aspx?accountID=1&documentID=1&attachmentID=1&attachmentName=report.pdf\" target=\"_blank\">report.pdf</a>", answer[1]);
            Assert.Contains("<a target=\"_blank\"href=\"../Web/ViewActivity.aspx?ActivityID=7\">Approval activity</a>", answer[1]);
            Assert.Matches("<a href=\"../Web/ViewItem.aspx\\?D=2&CS=[0-9A-F]{32}\" target=\"_top\">Review</a>$", answer[1]);

            Assert.Contains("<a href=\"selrania://1/2\">Review</a>", GetDocPreview("1", false)[1]);
        }

        [Fact]
        public void GetDocPreview_AnswersEmptyStringsForAnIDThatDoesNotParse() {
            // An ID that does not parse gives two empty strings, but "4-1" still gets a subject,
            // the same one item 4's preview shows below.
            Assert.Equal(new[] { string.Empty, string.Empty }, GetDocPreview("abc", true));
            Assert.Equal("Budget figures", GetDocPreview("4-1", false)[0]);
        }

        [Fact]
        public void FixDocPreview_GivesTheRedirectUrlAndATargetToEveryLinkBehindATargetedOne() {
            string html = new Services().FixDocPreview("<a href=\"selrania://1/4\">A</a><a href=\"x\">B</a>", "back.aspx");

            // The redirect URL goes in front of D and CS. The link after the rewritten one gets
            // target="_blank" put before href, with no space between them.
            Assert.Matches("^<a href=\"../Web/ViewItem.aspx\\?RedirectUrl=back.aspx&D=4&CS=[0-9A-F]{32}\" target=\"_top\">A</a>" +
                           "<a target=\"_blank\"href=\"x\">B</a>$", html);
            // The redirect URL is encoded with lowercase percent escapes, so ? = " & become %3f
            // %3d %22 %26 and cannot split the ViewItem query.
            Assert.Matches("^<a href=\"../Web/ViewItem.aspx\\?RedirectUrl=List.aspx%3fq%3d%22a%22%26p%3d2&D=4&CS=[0-9A-F]{32}\" target=\"_top\">A</a>$",
                new Services().FixDocPreview("<a href=\"selrania://1/4\">A</a>", "List.aspx?q=\"a\"&p=2"));
        }

        private static string ItemPreview(long itemID, long lastActivityID) {
            // ActivityCount and Timestamp stay fixed at 1; only ItemID and LastActivityID vary
            // between calls.
            return new Site().Get(string.Format("ItemPreview.ashx?UserID=1&ItemID={0}&LastActivityID={1}&ActivityCount=1&Timestamp=1",
                itemID, lastActivityID));
        }

        [Fact]
        public void ItemPreview_AnswersTheItemsSubjectAndPreview() {
            Assert.Equal("<h3>Budget review</h3><p>Budget review of the quarter.</p>", ItemPreview(2, 1));
            Assert.Equal("<h3>Approval request</h3><p>Please approve the report.</p>", ItemPreview(3, 1));
        }

        [Fact]
        public void ItemPreview_IsServedFromTheCacheUntilANewActivity() {
            // The current ticks give a LastActivityID that an earlier run is unlikely to have
            // used, so the first request must build a fresh preview and not find a cached one.
            long activity = DateTime.Now.Ticks;
            Assert.Equal("<h3>Budget figures</h3><p>Figures of the budget.</p>", ItemPreview(4, activity));
            try {
                SetPreview(4, "<p>Changed.</p>");
                // The same LastActivityID still answers the old text after the database change,
                // which shows the answer is cached; activity + 1 then yields the changed preview.
                Assert.Equal("<h3>Budget figures</h3><p>Figures of the budget.</p>", ItemPreview(4, activity));
                Assert.Equal("<h3>Budget figures</h3><p>Changed.</p>", ItemPreview(4, activity + 1));
            } finally {
                // Restoring the row in finally keeps the other tests, which expect document 4's
                // original preview, passing even when an assert here fails.
                SetPreview(4, "<p>Figures of the budget.</p>");
            }
        }

        [Fact]
        public void ItemPreview_AnswersTheErrorOfAMissingOrBadArgumentOrUnknownItem() {
            // Error texts come back HTML-encoded, with apostrophes as &#39; and ampersands as
            // &amp;.
            Assert.Equal("Argument &#39;UserID&#39; isn&#39;t provided.", new Site().Get("ItemPreview.ashx?ItemID=2"));
            Assert.Equal("Value &#39;x&#39; is invalid for argument &#39;ItemID&#39;.", new Site().Get("ItemPreview.ashx?UserID=1&ItemID=x"));
            // %26 decodes to "1&2" as one ItemID value, which is then rejected as invalid.
            Assert.Equal("Value &#39;1&amp;2&#39; is invalid for argument &#39;ItemID&#39;.", new Site().Get("ItemPreview.ashx?UserID=1&ItemID=1%262"));
            Assert.Equal("Error while trying to create a preview for item #99.", ItemPreview(99, 1));
            Assert.Contains("ERROR Failed to build preview for URL '/ItemPreview.ashx?UserID=1&ItemID=x'.", Site.Log());
        }

        private static void SetPreview(long docID, string preview) {
            // Writes straight to the database of the first connection string in the site's
            // Web.config, without going through the site.
            using (NpgsqlConnection connection = new NpgsqlConnection(Site.ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("UPDATE documents SET preview = @preview WHERE id = @id", connection)) {
                command.Parameters.AddWithValue("preview", preview);
                command.Parameters.AddWithValue("id", docID);
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
