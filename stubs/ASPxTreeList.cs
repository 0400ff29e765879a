// Stand-in for the DevExpress tree list (no package registry serves it): renders the bound table as an HTML table,
// each node under its parent, indented by its level.
namespace DevExpress.Web.ASPxTreeList {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using DevExpress.Web.ASPxClasses;

    #endregion

    public class ASPxTreeList : ASPxWebControl {
        private DataTable _table;

        public ASPxTreeList() : base(HtmlTextWriterTag.Table) {
            Columns = new List<TreeListDataColumn>();
            ClientSideEvents = new TreeListClientSideEvents();
        }

        public List<TreeListDataColumn> Columns { get; private set; }

        public TreeListClientSideEvents ClientSideEvents { get; private set; }

        /// <summary>
        /// The bound <see cref="DataTable" />.
        /// </summary>
        public object DataSource { get; set; }

        public string KeyFieldName { get; set; }

        /// <summary>
        /// The column holding a node's parent key; without it the nodes are listed flat.
        /// </summary>
        public string ParentFieldName { get; set; }

        public override void DataBind() {
            // Only a DataTable works here: any other object throws InvalidCastException. The
            // DevExpress tree list also binds to lists and data source controls.
            _table = (DataTable) DataSource;
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            List<TreeListDataColumn> visibleColumns = Columns.Where(c => c.Visible).ToList();
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (TreeListDataColumn column in visibleColumns)
                RenderHeaderCell(writer, column.Caption, column.Width);
            writer.RenderEndTag();
            if (_table == null)
                return;

            bool hierarchy = !string.IsNullOrEmpty(ParentFieldName);
            HashSet<string> keys = new HashSet<string>(_table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[KeyFieldName])));
            foreach (DataRow row in _table.Rows)
                if (!hierarchy || !keys.Contains(Convert.ToString(row[ParentFieldName])))
                    RenderNode(writer, row, 0, visibleColumns, hierarchy);
        }

        private void RenderNode(HtmlTextWriter writer, DataRow row, int level, List<TreeListDataColumn> visibleColumns, bool hierarchy) {
            string key = Convert.ToString(row[KeyFieldName]);
            if (!string.IsNullOrEmpty(ClientSideEvents.NodeClick))
                writer.AddAttribute(HtmlTextWriterAttribute.Onclick, string.Format("({0})(this, {{ nodeKey: '{1}' }});",
                    ClientSideEvents.NodeClick, HttpUtility.JavaScriptStringEncode(key)));
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            for (int i = 0; i < visibleColumns.Count; i++) {
                TreeListDataColumn column = visibleColumns[i];
                TableCell cell = new TableCell();
                cell.Width = column.Width;
                if (i == 0)
                    cell.Style[HtmlTextWriterStyle.PaddingLeft] = (level * 16) + "px";
                Controls.Add(cell);
                if (column.DataCellTemplate != null) {
                    TreeListDataCellTemplateContainer container = new TreeListDataCellTemplateContainer(key);
                    cell.Controls.Add(container);
                    column.DataCellTemplate.InstantiateIn(container);
                } else {
                    cell.Text = HttpUtility.HtmlEncode(Convert.ToString(row[column.FieldName]));
                }
                cell.RenderControl(writer);
            }
            writer.RenderEndTag();
            if (!hierarchy)
                return;

            // Every child is rendered straight after its parent, so the whole tree shows expanded.
            // DevExpress starts with nodes collapsed unless AutoExpandAllNodes is set.
            foreach (DataRow child in _table.Rows)
                if (Convert.ToString(child[ParentFieldName]) == key)
                    RenderNode(writer, child, level + 1, visibleColumns, true);
        }
    }

    public class TreeListClientSideEvents {
        /// <summary>
        /// A script function (sender, e) run on a click on a node; e.nodeKey is the node's key.
        /// </summary>
        public string NodeClick { get; set; }
    }

    public class TreeListDataColumn {
        public TreeListDataColumn(string fieldName, string caption) {
            FieldName = fieldName;
            Caption = caption;
            Visible = true;
        }

        public string FieldName { get; set; }

        public string Caption { get; set; }

        public Unit Width { get; set; }

        public bool Visible { get; set; }

        public ITemplate DataCellTemplate { get; set; }
    }

    public class TreeListDataCellTemplateContainer : Control, INamingContainer {
        public TreeListDataCellTemplateContainer(string nodeKey) {
            NodeKey = nodeKey;
        }

        public string NodeKey { get; private set; }
    }
}
