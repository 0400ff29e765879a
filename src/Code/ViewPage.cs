namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System.Web.UI;

    using SelraNia.Web.Views.Common.Interfaces;
    using SelraNia.Web.Views.Presenters;

    #endregion

    /// <summary>
    /// A page that is the view of a presenter; the document and the mode come from the query string
    /// (DocID, compact=1).
    /// </summary>
    public abstract class ViewPage : Page, IView {

        #region --- Properties ---

        public abstract BaseViewPresenter BasePresenter { get; }

        public long DocID {
            get {
                long docID;
                long.TryParse(Request.QueryString["DocID"], out docID);
                return docID;
            }
        }

        public bool CompactMode {
            get { return Request.QueryString["compact"] == "1"; }
        }

        #endregion

        #region --- Methods ---

        public abstract void PrepareViewForCompactMode();

        public abstract void PrepareViewForFullMode();

        #endregion
    }
}
