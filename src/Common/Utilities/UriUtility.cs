namespace SelraNia.Common.Utilities {
    #region Using Directives

    using System.Text.RegularExpressions;

    #endregion

    public static class UriUtility {
        private static readonly Regex SchemePattern = new Regex(@"^[A-Za-z][A-Za-z0-9+.\-]+:");
        private static readonly Regex FilePathPattern = new Regex(@"^([A-Za-z]:[\\/]|\\\\)");
        private static readonly char[] RelativeUrlStarts = { '/', '.', '~', '?', '#' };

        /// <summary>
        /// Makes an address usable as a link: a file path gets file://, an address without a scheme http://;
        /// a URL with a scheme, or a relative one, stays as it is.
        /// </summary>
        /// <param name="url">The address; changed in place.</param>
        /// <param name="allowRelative">Whether a relative URL is valid.</param>
        /// <param name="allowFilePath">Whether a file path is valid.</param>
        /// <returns>False where the address is empty or of a kind not allowed.</returns>
        public static bool Validate(ref string url, bool allowRelative, bool allowFilePath) {
            if (string.IsNullOrEmpty(url))
                return false;

            url = url.Trim();
            if (FilePathPattern.IsMatch(url)) {
                if (allowFilePath)
                    url = "file://" + url;
                return allowFilePath;
            }
            if (SchemePattern.IsMatch(url))
                return true;
            if (url.IndexOfAny(RelativeUrlStarts) == 0)
                return allowRelative;

            url = "http://" + url;
            return true;
        }
    }
}
