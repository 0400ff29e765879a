// Stand-in for System.Web.UI.SessionPageStatePersister, whose constructor Mono's System.Web leaves unimplemented
// (it throws NotImplementedException). It stands in the site's namespace, so that the pages'
// "new SessionPageStatePersister(this)" finds it before the one of System.Web.UI.
namespace SelraNia.Web.Views.Rich {
    #region Using Directives

    using System;
    using System.Web.UI;

    #endregion

    /// <summary>
    /// Keeps a page's view state and control state in the session; the page carries only the key.
    /// </summary>
    public class SessionPageStatePersister : PageStatePersister {
        private const string KeyField = "__SESSIONVIEWSTATE";

        public SessionPageStatePersister(Page page) : base(page) {
        }

        public override void Load() {
            string key = Page.Request.Form[KeyField];
            Pair state = key == null ? null : Page.Session[key] as Pair;
            if (state == null)
                return;

            ViewState = state.First;
            ControlState = state.Second;
        }

        public override void Save() {
            string key = "ViewState" + Guid.NewGuid().ToString("N");
            Page.Session[key] = new Pair(ViewState, ControlState);
            Page.ClientScript.RegisterHiddenField(KeyField, key);
        }
    }
}
