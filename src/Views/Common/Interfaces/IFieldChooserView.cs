namespace SelraNia.Web.Views.Common.Interfaces {
    #region Using Directives

    using System.Collections.Generic;

    using SelraNia.Common.Types;

    #endregion

    /// <summary>
    /// The chooser of the columns that the sub item view shows.
    /// </summary>
    public interface IFieldChooserView : IView {
        void SaveSelectedColumns(List<SelectedField> columns);

        /// <returns>The saved columns; null where none are saved.</returns>
        List<SelectedField> LoadSelectedColumns();
    }
}
