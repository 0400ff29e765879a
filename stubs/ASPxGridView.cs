// Stand-in for the DevExpress grid (no package registry serves it): renders its data table as an HTML table.
namespace DevExpress.Web.ASPxGridView {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using DevExpress.Utils;
    using DevExpress.Web.ASPxClasses;

    #endregion

    public class ASPxGridView : ASPxWebControl {
        private DataTable _table;

        public ASPxGridView() : base(HtmlTextWriterTag.Table) {
            Columns = new GridViewColumnCollection();
            SettingsBehavior = new ASPxGridViewBehaviorSettings();
        }

        public GridViewColumnCollection Columns { get; private set; }

        public ASPxGridViewBehaviorSettings SettingsBehavior { get; private set; }

        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public string KeyFieldName { get; set; }

        public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;

        /// <summary>
        /// Takes the bound table and, when the grid has no columns yet, generates one per data column.
        /// </summary>
        public override void DataBind() {
            DataSet dataSet = DataSource as DataSet;
            _table = dataSet == null ? (DataTable) DataSource
                : string.IsNullOrEmpty(DataMember) ? dataSet.Tables[0] : dataSet.Tables[DataMember];
            if (Columns.Count > 0)
                return;

            foreach (DataColumn dataColumn in _table.Columns)
                Columns.Add(new GridViewDataTextColumn {
                    FieldName = dataColumn.ColumnName, Caption = dataColumn.Caption, VisibleIndex = Columns.Count
                });
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            List<GridViewDataColumn> visibleColumns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridViewDataColumn column in visibleColumns)
                RenderHeaderCell(writer, column.Caption, column.Width);
            writer.RenderEndTag();
            if (_table == null)
                return;

            // Every row is rendered on one page, whereas the DevExpress grid pages its rows, ten
            // to a page unless set otherwise.
            for (int i = 0; i < _table.Rows.Count; i++) {
                DataRow row = _table.Rows[i];
                // Here AllowFocusedRow only makes each row reachable with the Tab key. DevExpress
                // instead tracks one focused row and highlights it.
                if (SettingsBehavior.AllowFocusedRow)
                    writer.AddAttribute(HtmlTextWriterAttribute.Tabindex, "0");
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (GridViewDataColumn column in visibleColumns)
                    RenderCell(writer, row, i, column);
                writer.RenderEndTag();
            }
        }

        private void RenderCell(HtmlTextWriter writer, DataRow row, int itemIndex, GridViewDataColumn column) {
            TableCell cell = new TableCell();
            cell.ApplyStyle(column.CellStyle);
            cell.Width = column.Width;
            Controls.Add(cell);
            if (column.DataItemTemplate != null) {
                GridViewDataItemTemplateContainer container = new GridViewDataItemTemplateContainer(row[KeyFieldName], itemIndex);
                cell.Controls.Add(container);
                column.DataItemTemplate.InstantiateIn(container);
            } else {
                object value = _table.Columns.Contains(column.FieldName) ? row[column.FieldName] : null;
                cell.Text = HttpUtility.HtmlEncode(Convert.ToString(value));
                if (HtmlDataCellPrepared != null)
                    HtmlDataCellPrepared(this, new ASPxGridViewTableDataCellEventArgs(value, column, cell));
            }
            cell.RenderControl(writer);
        }
    }

    public class ASPxGridViewBehaviorSettings {
        public bool AllowFocusedRow { get; set; }
    }

    public class GridViewColumnCollection : List<GridViewDataColumn> {
        public GridViewDataColumn this[string name] {
            get { return Find(c => c.Name == name); }
        }
    }

    public class GridViewDataColumn {
        public GridViewDataColumn() {
            FieldName = Name = Caption = string.Empty;
            Visible = true;
            CellStyle = new TableItemStyle();
            Settings = new GridViewDataColumnSettings();
        }

        public string FieldName { get; set; }

        public string Name { get; set; }

        public string Caption { get; set; }

        public Unit Width { get; set; }

        public TableItemStyle CellStyle { get; private set; }

        public bool Visible { get; set; }

        public int VisibleIndex { get; set; }

        public GridViewDataColumnSettings Settings { get; private set; }

        public ITemplate DataItemTemplate { get; set; }
    }

    public class GridViewDataTextColumn : GridViewDataColumn {
    }

    /// <summary>
    /// The stub stores these settings but never reads them, whereas in DevExpress they switch
    /// grouping, sorting and header dragging for the column.
    /// </summary>
    public class GridViewDataColumnSettings {
        public DefaultBoolean AllowGroup { get; set; }

        public DefaultBoolean AllowSort { get; set; }

        public DefaultBoolean AllowDragDrop { get; set; }
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs {
        public ASPxGridViewTableDataCellEventArgs(object cellValue, GridViewDataColumn dataColumn, TableCell cell) {
            CellValue = cellValue;
            DataColumn = dataColumn;
            Cell = cell;
        }

        public object CellValue { get; private set; }

        public GridViewDataColumn DataColumn { get; private set; }

        public TableCell Cell { get; private set; }
    }

    public class GridViewDataItemTemplateContainer : Control, INamingContainer {
        public GridViewDataItemTemplateContainer(object keyValue, int itemIndex) {
            KeyValue = keyValue;
            ItemIndex = itemIndex;
        }

        public object KeyValue { get; private set; }

        public int ItemIndex { get; private set; }
    }
}
