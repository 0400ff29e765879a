namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using SelraNia.Web.Views.Common.Interfaces;

    #endregion

    /// <summary>
    /// The base of the presenters.
    /// </summary>
    public abstract class BaseViewPresenter {
        private readonly IView _view;

        protected BaseViewPresenter(IView view) {
            _view = view;
        }

        /// <summary>
        /// Prepares the view for compact mode or full mode, as the view asks.
        /// </summary>
        protected void ApplyViewMode() {
            if (_view.CompactMode)
                _view.PrepareViewForCompactMode();
            else
                _view.PrepareViewForFullMode();
        }
    }
}
