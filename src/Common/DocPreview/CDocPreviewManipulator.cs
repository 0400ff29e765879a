namespace SelraNia.Common.DocPreview {
    #region Using Directives

    using System.Text.RegularExpressions;

    #endregion

    public static class CDocPreviewManipulator {
        private static readonly Regex ActivityLink = new Regex(@"activity://(\d+)", RegexOptions.IgnoreCase);

        /// <summary>
        /// Turns the activity links of a preview (activity://activityID) into links to the web activity page.
        /// </summary>
        /// <param name="html">The preview's HTML.</param>
        /// <param name="prefix">The path of the web pages, relative to the caller.</param>
        /// <returns>The HTML with web links.</returns>
        public static string ConvertToWebActivityLinks(string html, string prefix) {
            return ActivityLink.Replace(html, prefix + "Web/ViewActivity.aspx?ActivityID=$1");
        }
    }
}
