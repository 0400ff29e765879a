namespace SelraNia.Web.Views.Common.Interfaces {
    /// <summary>
    /// What every presenter reads from and calls on its view.
    /// </summary>
    public interface IView {
        long DocID { get; }

        bool CompactMode { get; }

        void PrepareViewForCompactMode();

        void PrepareViewForFullMode();
    }
}
