namespace SelraNia.Server.HttpHandlers {
    #region Using Directives

    using System.Web.SessionState;

    #endregion

    /// <summary>
    /// The session of the user making a request.
    /// </summary>
    public class CommonSessionInfo {
        public CommonSessionInfo(HttpSessionState session) {
            Session = session;
        }

        public HttpSessionState Session { get; private set; }
    }
}
