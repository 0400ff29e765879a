namespace SelraNia.Server.HttpHandlers {
    #region Using Directives

    using System.Web;
    using System.Web.SessionState;

    #endregion

    /// <summary>
    /// An HTTP handler with session state that hands each request on to <see cref="HandleRequest" />.
    /// </summary>
    public abstract class BaseHandler : IHttpHandler, IRequiresSessionState {
        public bool IsReusable {
            get { return false; }
        }

        public void ProcessRequest(HttpContext context) {
            HandleRequest(context, new CommonSessionInfo(context.Session));
        }

        /// <summary>
        /// Handles a request.
        /// </summary>
        /// <param name="context">Information object for the current HTTP request.</param>
        /// <param name="session">Information object for the requesting user's session.</param>
        /// <returns>Whether the request was handled.</returns>
        protected abstract bool HandleRequest(HttpContext context, CommonSessionInfo session);
    }
}
