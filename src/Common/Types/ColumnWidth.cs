namespace SelraNia.Common.Types {
    #region Using Directives

    using System.Web.UI.WebControls;

    #endregion

    /// <summary>
    /// The width of a column, by the column's name.
    /// </summary>
    public class ColumnWidth {
        public ColumnWidth(string columnName, Unit width) {
            ColumnName = columnName;
            Width = width;
        }

        public string ColumnName { get; set; }

        public Unit Width { get; set; }
    }
}
