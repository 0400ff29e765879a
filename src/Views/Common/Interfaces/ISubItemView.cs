namespace SelraNia.Web.Views.Common.Interfaces {
    #region Using Directives

    using System.Collections.Generic;

    using SelraNia.Common.Types;

    #endregion

    /// <summary>
    /// The sub items of a document.
    /// </summary>
    public interface ISubItemView : IDataBoundView {
        /// <summary>
        /// The column holding a sub item's parent; null lists the sub items flat.
        /// </summary>
        string ParentFieldName { get; set; }

        List<string> HiddenColumns { get; set; }

        List<ColumnWidth> ColumnWidths { get; set; }

        bool WebSource { get; }

        string RedirectUrl { get; }

        string UserID { get; }

        void WriteClientScripts();

        void SetSizes();

        void PrepareViewForCulture();

        void SetViewMode(bool flatMode);

        List<SelectedField> LoadSelectedColumns();
    }
}
