namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Data;
    using System.Threading;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    using DevExpress.Web.ASPxPopupControl;
    using DevExpress.Web.ASPxTreeList;
    using SelraNia.Common.Types;
    using SelraNia.Web.Views.Common.Interfaces;
    using SelraNia.Web.Views.Presenters;

    #endregion

    /// <summary>
    /// What the sub item pages share: the query string, the presenter, and the columns of the tree list.
    /// </summary>
    public class SubItemViewHelper {

        #region --- Fields ---

        public const string DocTypeIconColumnName = "DocTypeIcon";
        private const string NodeClickScript = "function (s, e) { showPreview(e.nodeKey); }";

        private readonly ISubItemViewPage _view;
        private readonly Page _page;
        private SubItemViewPresenter _presenter;

        #endregion

        public SubItemViewHelper(ISubItemViewPage view) {
            _view = view;
            _page = (Page) view;
        }

        #region --- Properties ---

        public PageStatePersister PageStatePersister {
            get { return new Rich.SessionPageStatePersister(_page); }
        }

        public SubItemViewPresenter Presenter {
            get { return _presenter ?? (_presenter = new SubItemViewPresenter(_view)); }
        }

        public bool FlatMode {
            get { return _page.Request.QueryString["flat"] == "1"; }
        }

        public bool WebSource {
            get { return _page.Request.QueryString["WebSource"] == "1"; }
        }

        public string RedirectUrl {
            get { return _page.Request.QueryString["RedirectUrl"]; }
        }

        /// <summary>
        /// The user: the query string's UserID, else the ABUID cookie.
        /// </summary>
        public string UserID {
            get {
                string userID = _page.Request.QueryString["UserID"];
                HttpCookie cookie = _page.Request.Cookies["ABUID"];
                return string.IsNullOrEmpty(userID) && cookie != null ? cookie.Value : userID;
            }
        }

        #endregion

        #region --- Methods ---

        public void Page_Load(object sender, EventArgs e) {
            ToggleRowSelection(true);
            Presenter.Load(FlatMode);
        }

        /// <summary>
        /// Lets a click on a row show that sub item's preview, or not.
        /// </summary>
        public void ToggleRowSelection(bool enabled) {
            _view.TreeListSubItems.ClientSideEvents.NodeClick = enabled ? NodeClickScript : null;
        }

        /// <summary>
        /// Hands the user, the redirect URL and the web source flag to the page's script.
        /// </summary>
        public void WriteCommonClientScripts() {
            _page.ClientScript.RegisterClientScriptBlock(GetType(), "common variables", string.Format(
                "var userID = '{0}'; var redirectUrl = '{1}'; var webSource = {2};",
                HttpUtility.JavaScriptStringEncode(UserID), HttpUtility.JavaScriptStringEncode(RedirectUrl),
                WebSource.ToString().ToLower()), true);
        }

        /// <summary>
        /// Puts the columns on the tree list, the doc type icon first and then the selected fields, and binds it.
        /// </summary>
        public void BindDataToView() {
            DataSet dataSource = _view.DataSource;
            ASPxTreeList treeList = _view.TreeListSubItems;
            treeList.Columns.Clear();
            treeList.Columns.Add(new TreeListDataColumn(DocTypeIconColumnName, " ") {
                DataCellTemplate = new DocTypeIconColumnTemplate(dataSource)
            });
            foreach (SelectedField field in LoadSelectedColumns()) {
                TreeListDataColumn column = new TreeListDataColumn(field.ColumnName, field.FieldName);
                if (field.FieldColumn == ColumnTypeEnum.Text)
                    column.DataCellTemplate = new LinkTemplate(Presenter, dataSource);
                else if (field.FieldColumn == ColumnTypeEnum.Status)
                    column.DataCellTemplate = new StatusColumnTemplate(dataSource);
                treeList.Columns.Add(column);
            }
            foreach (TreeListDataColumn column in treeList.Columns) {
                column.Visible = !_view.HiddenColumns.Contains(column.FieldName);
                ColumnWidth width = _view.ColumnWidths.Find(w => w.ColumnName == column.FieldName);
                if (width != null)
                    column.Width = width.Width;
            }

            treeList.KeyFieldName = _view.KeyFieldName;
            treeList.ParentFieldName = _view.ParentFieldName;
            treeList.DataSource = dataSource.Tables[_view.DataMember];
            treeList.DataBind();
        }

        /// <summary>
        /// Turns the view right to left where the culture writes that way.
        /// </summary>
        /// <param name="divTreeList">The tree list's box.</param>
        /// <param name="tdSubject">The preview's subject cell, or null.</param>
        /// <param name="popupFieldChooser">The field chooser's popup, or null.</param>
        /// <param name="linkCell">The cell of the page's links, or null.</param>
        public void PrepareViewForCulture(HtmlGenericControl divTreeList, HtmlTableCell tdSubject,
                                          ASPxPopupControl popupFieldChooser, HtmlTableCell linkCell) {
            if (!Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
                return;

            divTreeList.Attributes["dir"] = "rtl";
            if (tdSubject != null) {
                tdSubject.Attributes["dir"] = "rtl";
                tdSubject.Align = "right";
            }
            if (popupFieldChooser != null)
                popupFieldChooser.Attributes["dir"] = "rtl";
            if (linkCell != null)
                linkCell.Align = "left";
        }

        /// <summary>
        /// Shows the link to the other mode, pointing at the same page, and points the printable version link at the
        /// printable page.
        /// </summary>
        public void SetViewMode(bool flatMode, string aspxFile, HyperLink hlSwitchToFlat, HyperLink hlSwitchToHierarchy,
                                HyperLink hlPrintableVersion) {
            hlSwitchToFlat.NavigateUrl = GetModeUrl(aspxFile, "1");
            hlSwitchToFlat.Visible = !flatMode;
            hlSwitchToHierarchy.NavigateUrl = GetModeUrl(aspxFile, "0");
            hlSwitchToHierarchy.Visible = flatMode;
            if (hlPrintableVersion != null)
                hlPrintableVersion.NavigateUrl = "PrintableSubItemView.aspx?" + _page.Request.QueryString;
        }

        /// <summary>
        /// Gets the columns saved in the SelectedColumns cookie, else the default ones.
        /// </summary>
        public List<SelectedField> LoadSelectedColumns() {
            return SettingsHelper.LoadSelectedColumns() ?? FieldChooserPresenter.GetDefaultFields();
        }

        public void SetCommonTextResources(HyperLink hlSwitchToFlat, HyperLink hlSwitchToHierarchy, Literal litTitle) {
            hlSwitchToFlat.Text = Resources.Resources.SwitchToFlat;
            hlSwitchToHierarchy.Text = Resources.Resources.SwitchToHierarchy;
            litTitle.Text = Resources.Resources.SubItemsTitle;
        }

        private string GetModeUrl(string aspxFile, string flat) {
            NameValueCollection query = HttpUtility.ParseQueryString(_page.Request.QueryString.ToString());
            query["flat"] = flat;
            return aspxFile + "?" + query;
        }

        #endregion
    }
}
