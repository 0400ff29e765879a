namespace SelraNia.Web.Views.Common.Interfaces {
    #region Using Directives

    using DevExpress.Web.ASPxTreeList;

    #endregion

    /// <summary>
    /// A page that shows the sub item view in its tree list.
    /// </summary>
    public interface ISubItemViewPage : ISubItemView {
        string CurrentAspxFile { get; }

        ASPxTreeList TreeListSubItems { get; }

        bool FlatMode { get; }
    }
}
