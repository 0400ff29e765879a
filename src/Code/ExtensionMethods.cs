/*
 * Classifies the current ASP.NET request as a first load, a full postback or an asynchronous
 * partial postback, preferring the page's ScriptManager when it has one.
 */
namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System.Web.UI;

    #endregion

    public static class ExtensionMethods {
        public enum PageLoadMode {
            InitialPageLoad,
            FullPageUpdate,
            PartialPageUpdate
        }

        public static PageLoadMode GetLoadMode(this ScriptManager manager) {
            if (manager.IsInAsyncPostBack)
                return PageLoadMode.PartialPageUpdate;
            if (manager.Page.IsPostBack) 
                return PageLoadMode.FullPageUpdate;

            return PageLoadMode.InitialPageLoad;
        }

        /// <summary>
        /// Without a ScriptManager a partial update can't be detected, so any postback counts as a
        /// full page update.
        /// </summary>
        public static PageLoadMode GetLoadMode(this System.Web.UI.Page page) {
            ScriptManager sm = ScriptManager.GetCurrent(page);
            if (sm != null)
                return sm.GetLoadMode();
            if (!page.IsPostBack)
                return PageLoadMode.InitialPageLoad;
            return PageLoadMode.FullPageUpdate;
        }
    }
}
