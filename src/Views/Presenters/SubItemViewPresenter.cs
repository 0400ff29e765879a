namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.UI.WebControls;

    using SelraNia.Common.DataAccess;
    using SelraNia.Common.Types;
    using SelraNia.Common.Utilities.Checksum;
    using SelraNia.Web.Views.Common.Interfaces;

    #endregion

    public class SubItemViewPresenter : BaseViewPresenter {

        #region --- Fields ---

        public const string KeyFieldName = "ID";
        public const string ParentFieldName = "ParentID";
        public const string TableName = "SubItems";
        private const string ViewItemUrl = "../Web/ViewItem.aspx?";

        private readonly ISubItemView _view;

        #endregion

        public SubItemViewPresenter(ISubItemView view) : base(view) {
            _view = view;
        }

        #region --- Methods ---

        /// <summary>
        /// Prepares the view and binds the sub items of its document to it, with a column for each selected custom
        /// expression, named CustomExpression + its name, that holds the document field of that name.
        /// </summary>
        /// <param name="flatMode">Whether the sub items are listed flat rather than under their parents.</param>
        public void Load(bool flatMode) {
            _view.SetViewMode(flatMode);
            _view.PrepareViewForCulture();
            ApplyViewMode();
            _view.SetSizes();
            _view.WriteClientScripts();

            List<SelectedField> fields = _view.LoadSelectedColumns();
            List<string> customFields = fields.Where(f => f.FieldColumn == ColumnTypeEnum.CustomExpression)
                .Select(f => f.FieldName).Distinct().ToList();
            DataTable table = DocumentData.GetSubItems(_view.DocID, customFields);
            for (int i = 0; i < customFields.Count; i++)
                table.Columns["field" + i].ColumnName = ColumnTypeEnum.CustomExpression + customFields[i];
            SetDataSource(_view, table, TableName, KeyFieldName);
            _view.ParentFieldName = flatMode ? null : ParentFieldName;
            // Compact mode keeps the text and the status alone
            _view.HiddenColumns = _view.CompactMode
                ? fields.Where(f => f.FieldColumn != ColumnTypeEnum.Text && f.FieldColumn != ColumnTypeEnum.Status)
                    .Select(f => f.ColumnName).ToList()
                : new List<string>();
            _view.ColumnWidths = new List<ColumnWidth> { new ColumnWidth(ColumnTypeEnum.Text.ToString(), Unit.Percentage(40)) };
            _view.BindDataToView();
        }

        /// <summary>
        /// Gets the address of the web page of an item.
        /// </summary>
        public string GetNavigateUrl(long id) {
            string query = Checksum.Encode(new Dictionary<string, string> { { "D", id.ToString() } });
            if (string.IsNullOrEmpty(_view.RedirectUrl))
                return ViewItemUrl + query;

            return ViewItemUrl + "RedirectUrl=" + HttpUtility.UrlEncode(_view.RedirectUrl) + "&" + query;
        }

        /// <summary>
        /// Reads the subject and the preview HTML of a document.
        /// </summary>
        /// <exception cref="System.ArgumentException">No such document.</exception>
        public static string GetDocPreview(long userID, long docID, out string subject) {
            return DocumentData.GetDocPreview(docID, out subject);
        }

        #endregion
    }
}
