/*
 * Tests SubItemView.aspx and PrintableSubItemView.aspx against the running site through Site. Get
 * sends the ABUID cookie, plus at most one extra cookie, with a chosen Accept-Language, and the
 * assertions match fragments of the rendered HTML. Nodes and Site.Headers turn the page into
 * arrays that can be compared: the tree rows as key@indent, and the table's column captions. The
 * cases cover hierarchy, flat and compact modes, the printable page, a request without ABUID,
 * columns from the SelectedColumns cookie and from a bad one, pane sizes from the ABSplitPanel
 * cookie, and right-to-left layout for Hebrew.
 */
namespace SelraNia.Web.Views.Rich.Tests {
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using SelraNia.Common.Types;
    using SelraNia.Common.Utilities;

    using Xunit;

    #endregion

    public class SubItemViewTests {
        /// <summary>
        /// Captions of the default layout; the first one is a single space, the caption of the
        /// column before Subject.
        /// </summary>
        private static readonly string[] DefaultHeaders = { " ", "Subject", "Status", "From", "Created" };

        private static string Get(string path, string cookie = null, string value = null, string language = "en-US") {
            // Every request here carries ABUID=1; a request without it gets an empty body, as the
            // anonymous test shows.
            Site site = new Site(language).WithCookie("ABUID", "1");
            return (cookie == null ? site : site.WithCookie(cookie, value)).Get(path);
        }

        /// <summary>
        /// The rows of the tree: each node's key and indent.
        /// </summary>
        private static string[] Nodes(string html) {
            // Pairs each row's HTML-encoded nodeKey call with the padding-left of its first cell.
            // For example, a row for key 4 indented 16px yields "4@16".
            return Regex.Matches(html, @"nodeKey: &#39;(\d+)&#39; }\);"">\s*<td style=""padding-left:(\d+)px;""")
                .Cast<Match>().Select(m => m.Groups[1].Value + "@" + m.Groups[2].Value).ToArray();
        }

        [Fact]
        public void SubItemView_ShowsTheSubItemsUnderTheirParents() {
            string html = Get("SubItemView.aspx?DocID=1&UserID=1");

            // Item 4 is indented under item 2, and item 3 follows at the top level. Flat mode
            // lists the same three items at indent 0 in key order.
            Assert.Equal(new[] { "2@0", "4@16", "3@0" }, Nodes(html));
            Assert.Equal(DefaultHeaders, Site.Headers(html));
            Assert.Contains("<img src=\"Images/StatusIcons/InProcess.gif\" style=\"height:16px;width:16px;\" /></td><td><span>In process</span>", html);
            Assert.Matches("<a href=\"../Web/ViewItem.aspx\\?D=2&amp;CS=[0-9A-F]{32}\" name=\"subItemUrl2\" target=\"_top\">Budget review</a>", html);
            // The RedirectUrl is re-encoded with lowercase escapes and placed ahead of D in each
            // item link.
            Assert.Contains("href=\"../Web/ViewItem.aspx?RedirectUrl=List.aspx%3fp%3d2&amp;D=2&amp;", Get("SubItemView.aspx?DocID=1&UserID=1&RedirectUrl=List.aspx%3Fp%3D2"));
            Assert.Contains("SetResolution('treeListSubItems',false); showPreview('1');", html);
            // The field chooser popup gets the UserID and DocID of the page it is opened from.
            Assert.Contains("popupFieldChooser.SetContentUrl(&#39;FieldChooser.aspx?UserID=1&amp;DocID=1&#39;); popupFieldChooser.RefreshContentUrl(); popupFieldChooser.Show();", html);
            Assert.Contains("<a id=\"hlSwitchToFlat\" href=\"SubItemView.aspx?DocID=1&amp;UserID=1&amp;flat=1\">Flat list</a>", html);
            Assert.DoesNotContain("hlSwitchToHierarchy", html);
            Assert.Contains("<a id=\"hlPrintableVersion\" href=\"PrintableSubItemView.aspx?DocID=1&amp;UserID=1\"", html);
        }

        [Fact]
        public void SubItemView_FollowsFlatAndCompactModes() {
            string html = Get("SubItemView.aspx?DocID=1&UserID=1&flat=1");

            Assert.Equal(new[] { "2@0", "3@0", "4@0" }, Nodes(html));
            Assert.Contains("<a id=\"hlSwitchToHierarchy\" href=\"SubItemView.aspx?DocID=1&amp;UserID=1&amp;flat=0\">Hierarchy</a>", html);
            Assert.DoesNotContain("hlSwitchToFlat", html);

            string compact = Get("SubItemView.aspx?DocID=1&UserID=1&compact=1");
            Assert.Equal(new[] { " ", "Subject", "Status" }, Site.Headers(compact));
            Assert.Contains("<div id=\"divHeader\" style=\"visibility: hidden; display: none;\">", compact);
            Assert.Contains("SetResolution('treeListSubItems',true);", compact);
        }

        [Fact]
        public void PrintableSubItemView_ShowsTheTreeWithoutRowSelection() {
            string html = Get("PrintableSubItemView.aspx?DocID=1&UserID=1");

            Assert.Equal(DefaultHeaders, Site.Headers(html));
            // The printable page keeps one subItemUrl link for each of the three sub items and the
            // 16px indent of item 4.
            Assert.Equal(3, Regex.Matches(html, "name=\"subItemUrl").Count);
            Assert.Contains("<td style=\"padding-left:16px;\">", html);
            // There is no showPreview script here, so rows on the printable page cannot be
            // selected for a preview.
            Assert.DoesNotContain("showPreview", html);
            Assert.Contains("<span id=\"lblPrint\">Print</span>", html);
        }

        [Fact]
        public void SubItemView_AnswersNothingToAnAnonymousRequestWithoutTheCookie() {
            Assert.Equal(string.Empty, new Site().Get("SubItemView.aspx?DocID=1&UserID=1"));
        }

        [Fact]
        public void SubItemView_ShowsTheColumnsOfTheSelectedColumnsCookie() {
            // The cookie value is ObjectSerializer's string form of a SelectedField list; the page
            // builds its columns from it in the order given.
            string cookie = ObjectSerializer.SerializeObjectToString(new List<SelectedField> {
                new SelectedField(ColumnTypeEnum.CustomExpression, "Region"), new SelectedField(ColumnTypeEnum.Text, "Subject")
            });
            string html = Get("SubItemView.aspx?DocID=1&UserID=1", "SelectedColumns", cookie);

            Assert.Equal(new[] { " ", "Region", "Subject" }, Site.Headers(html));
            // The custom expression column shows the item's value, North, and the Subject cell
            // takes a width of 40%.
            Assert.Matches("<td style=\"padding-left:0px;\"><img [^>]+/></td><td>North</td><td style=\"width:40%;\"><a ", html);
        }

        [Fact]
        public void SubItemView_FallsBackToTheDefaultColumnsOnABadCookie() {
            // A cookie that cannot be read still renders the default columns and leaves a warning
            // in the log.
            Assert.Equal(DefaultHeaders, Site.Headers(Get("SubItemView.aspx?DocID=1&UserID=1", "SelectedColumns", "garbage")));
            Assert.Contains("WARN LoadSelectedColumns failed.", Site.Log());
        }

        [Theory]
        [InlineData("40", "style=\"width:40%;vertical-align:top;\"", "style=\"width:60%;vertical-align:top;\"")]
        [InlineData("0", "style=\"display:none;vertical-align:top;\"", "style=\"vertical-align:top;\"")]
        [InlineData("100", "style=\"vertical-align:top;\"", "style=\"display:none;vertical-align:top;\"")]
        [InlineData("abc", "style=\"width:70%;vertical-align:top;\"", "style=\"width:30%;vertical-align:top;\"")]
        public void SubItemView_SizesThePanesFromTheSplitterCookie(string cookie, string treePane, string previewPane) {
            // "40" splits the panes 40/60, "0" hides the tree pane and "100" hides the preview
            // pane. A value that does not parse, such as "abc", falls back to 70/30.
            string html = Get("SubItemView.aspx?DocID=1&UserID=1", "ABSplitPanel", cookie);

            Assert.Contains("<td id=\"SplitterContentControl1\" " + treePane + ">", html);
            Assert.Contains("<td id=\"SplitterContentControl3\" " + previewPane + ">", html);
        }

        [Fact]
        public void SubItemView_TurnsRightToLeftForHebrew() {
            // The named language argument makes Site send Accept-Language "he", which turns the
            // tree, subject cell and link cell to right-to-left layout.
            string html = Get("SubItemView.aspx?DocID=1&UserID=1", language: "he");

            Assert.Contains("<div id=\"divTreeList\" dir=\"rtl\">", html);
            Assert.Contains("<td id=\"tdSubject\" style=\"font-weight: bold;\" dir=\"rtl\" align=\"right\">", html);
            Assert.Contains("<td id=\"linkCell\" align=\"left\">", html);
        }
    }
}
