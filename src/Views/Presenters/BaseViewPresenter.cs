namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using System.Data;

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

        /// <summary>
        /// Hands a table to a view, in a data set, with its key column as the primary key.
        /// </summary>
        protected static void SetDataSource(IDataBoundView view, DataTable table, string tableName, string keyFieldName) {
            table.TableName = tableName;
            table.PrimaryKey = new[] { table.Columns[keyFieldName] };
            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            view.DataSource = dataSet;
            view.DataMember = tableName;
            view.KeyFieldName = keyFieldName;
        }
    }
}
