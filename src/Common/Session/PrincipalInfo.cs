namespace SelraNia.Common.Session {
    #region Using Directives

    using System.Configuration;
    using System.Web;

    #endregion

    /// <summary>
    /// The user of the current request.
    /// </summary>
    public static class PrincipalInfo {
        public const string LoginScreenSetting = "LoginScreen";

        public static bool IsAnonymous() {
            HttpContext context = HttpContext.Current;
            return context.User == null || !context.User.Identity.IsAuthenticated;
        }

        /// <summary>
        /// Sends the request to the login screen that the LoginScreen setting names.
        /// </summary>
        /// <returns>The login screen's URL; null where no setting names one.</returns>
        public static string LoginScreen() {
            string url = ConfigurationManager.AppSettings[LoginScreenSetting];
            if (string.IsNullOrEmpty(url))
                return null;

            HttpContext.Current.Response.Redirect(url);
            return url;
        }
    }
}
