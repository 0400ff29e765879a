/*
 * Code-behind for the sub-item page: a tree list of sub items beside a preview pane in a two-pane
 * splitter, with links to switch between flat and hierarchical views, choose columns and open a
 * printable version. Most work goes to a SubItemViewHelper created in the constructor, which holds
 * the presenter, state persister and request settings. The page itself keeps the anonymous-access
 * check, client scripts, pane sizes and layout styles. Its public members mostly forward to the
 * helper, passing along the page's own controls.
 */
namespace SelraNia.Web.Views.Rich {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using DevExpress.Web.ASPxTreeList;
    using DevExpress.Web.ASPxSplitter;
    using DevExpress.Web.ASPxPopupControl;
    using SelraNia.Common.DataAccess;
    using SelraNia.Web.Views.Presenters;
    using SelraNia.Common.Types;
    using SelraNia.Common.Session;
    using SelraNia.Web.Views.Rich.Code;
    using SelraNia.Web.Views.Common.Interfaces;

    #endregion

    public class SubItemView : DataBoundViewPage, ISubItemView, ISubItemViewPage {

        /// <summary>
        /// Created once per page instance in the constructor; every forwarded property and method
        /// depends on it, so it must exist before any page event runs.
        /// </summary>
        private readonly SubItemViewHelper _helper;

        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected HtmlGenericControl divHeader;
        protected Literal litTitle;
        protected HtmlGenericControl divTable;
        protected HtmlTable tblContent;
        protected HtmlTableCell linkCell;
        protected HyperLink hlSwitchToFlat;
        protected HyperLink hlSwitchToHierarchy;
        protected HyperLink hlAddRemoveFields;
        protected HyperLink hlPrintableVersion;
        protected ASPxSplitter ASPxSplitter1;
        protected SplitterContentControl SplitterContentControl1;
        protected HtmlGenericControl divTreeList;
        protected ASPxTreeList treeListSubItems;
        protected SplitterContentControl SplitterContentControl3;
        protected HtmlTableCell tdSubject;
        protected HtmlTableCell tdHTML;
        protected HtmlGenericControl divHTML;
        protected ASPxPopupControl popupFieldChooser;
        protected ASPxPopupControl popupLoading;
        protected PopupControlContentControl PopupControlContentControl2;
        protected System.Web.UI.WebControls.Image loadingImage;

        public SubItemView() {
            _helper = new SubItemViewHelper(this);
        }

        public string CurrentAspxFile {
            get { return "SubItemView.aspx"; }
        }

        public ASPxTreeList TreeListSubItems {
            get { return treeListSubItems; }
        }

        /// <summary>
        /// View state is stored by whatever persister the helper supplies, not the page default.
        /// </summary>
        protected override System.Web.UI.PageStatePersister PageStatePersister {
            get { return _helper.PageStatePersister; }
        }
        
        private SubItemViewPresenter Presenter {
            get { return _helper.Presenter; }
        }


        public override BaseViewPresenter BasePresenter {
            get { return Presenter; }
        }

        public bool FlatMode {
            get { return _helper.FlatMode; }
        }

        public string ParentFieldName { get; set; }

        public List<string> HiddenColumns { get; set; }

        public List<ColumnWidth> ColumnWidths { get; set; }

        public bool WebSource {
            get  { return _helper.WebSource;  }
        }

        public string RedirectUrl {
            get { return _helper.RedirectUrl; }
        }

        public string UserID {
            get { return _helper.UserID; }
        }

        #region --- MVP Implementation ---

        /// <summary>
        /// An anonymous request lacking the ABUID cookie or its value is ended here when
        /// PrincipalInfo.LoginScreen returns null; otherwise loading continues in the helper.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e) {
            if(PrincipalInfo.IsAnonymous()) {
                // Check if users cookie is available (if access from email redirect we will not have it)
                HttpCookie c = HttpContext.Current.Request.Cookies["ABUID"];
                if(c == null || c.Value == null) {
                    if(PrincipalInfo.LoginScreen()==null)
                        HttpContext.Current.Response.End();
                }                             
            }

            _helper.Page_Load(sender, e);
        }
                
        /// <summary>
        /// Text resources are applied late in the lifecycle, after load and event handling.
        /// </summary>
        private void Page_PreRender(object sender, EventArgs e) {
            ApplyTextResources();

        }

        public void WriteClientScripts() {
            // The resolution script is registered only on the first load, so full postbacks skip
            // it as well; the field chooser link and preview loader below are set on every call.
            if (this.GetLoadMode() == ExtensionMethods.PageLoadMode.InitialPageLoad) // Avoid javascript errors on ajax callbacks
            {
                ClientScript.RegisterStartupScript(GetType(), "resolution setter",
                    string.Format("SetResolution('{0}',{1}); ",
                                    treeListSubItems.ClientID, CompactMode.ToString().ToLower()), true);
            }
            _helper.WriteCommonClientScripts();
            hlAddRemoveFields.NavigateUrl = "javascript:;";
            // Clicking the field chooser link points the popup at FieldChooser.aspx with the
            // current user and document IDs, reloads it and shows it; the javascript:; URL keeps
            // the link from navigating.
            hlAddRemoveFields.Attributes["onclick"] = string.Format("popupFieldChooser.SetContentUrl('FieldChooser.aspx?UserID={0}&DocID={1}'); popupFieldChooser.RefreshContentUrl(); popupFieldChooser.Show();", 
                                                                                                                                                    UserID, 
                                                                                                                                                    DocID);
            // Runs showPreview with the current document ID on each call, not only on the first
            // load.
            ClientScript.RegisterStartupScript(GetType(), "Preview Loader", "showPreview('" + DocID.ToString() + "');", true);
        }

        public override void BindDataToView()
        {
            _helper.BindDataToView();
        }
       
        public void PrepareViewForCulture()
        {
            _helper.PrepareViewForCulture(divTreeList, tdSubject, popupFieldChooser, linkCell);
        }

        public void SetViewMode(bool flatMode) {
            _helper.SetViewMode(flatMode, CurrentAspxFile, hlSwitchToFlat, hlSwitchToHierarchy, hlPrintableVersion);
        }

        /// <summary>
        /// Compact mode hides the header entirely and moves the table up to 5px from the top; full
        /// mode shows the header across the top and places the table 58px down.
        /// </summary>
        public override void PrepareViewForCompactMode() {
            divHeader.Attributes["Style"] = "visibility: hidden; display: none;";
            divTable.Attributes["Style"] = "position: absolute; top: 5px; left: 7px; width:98%;";
        }

        public override void PrepareViewForFullMode() {
            divHeader.Attributes["Style"] = "position: absolute; top: 0px; left:0px; margin: 0px 0px 0px 0px; padding: 0px 0px 0px 0px; width: 100%;";
            divTable.Attributes["Style"] = "position: absolute; top: 58px; left: 7px; width:98%;";
        }

        public List<SelectedField> LoadSelectedColumns() 
        {
            return _helper.LoadSelectedColumns();
        }

        /// <summary>
        /// Sizes the two splitter panes from the ABSplitPanel cookie, which holds the first pane's
        /// width as a percentage; the second pane gets the rest.
        /// </summary>
        public void SetSizes()
        {
            // Grab cookie from UI sizer
             HttpCookie c = Request.Cookies.Get("ABSplitPanel");

            // If we wipe the cookie in IE it has not been created so we need to check for it
             if(c == null) { 
                // Set Splitter to defaults 
                ASPxSplitter1.Panes[0].Size = new Unit("70%");
                ASPxSplitter1.Panes[1].Size = new Unit("30%");
                return;
            }

            // Set splitter cookie value based on known cookie value
            try {
                // For a value of 65 the panes become 65% and 35%; 0 collapses the first pane and
                // 100 the second, leaving their sizes untouched. A value that isn't a number falls
                // back to 70% and 30%, as a missing cookie does.
                double c1 = Convert.ToDouble(c.Value);
                double c2 = 100 - c1;
                // Send the limits since 0 and 100 arent recognized by the splitter control 
                if(c1 == 0) {
                    ASPxSplitter1.Panes[0].Collapsed = true;
                    return;
                }
                if(c1 == 100) {
                    ASPxSplitter1.Panes[1].Collapsed = true;
                    return;
                }
                string s1 = (c1 + "%");
                string s2 = (c2 + "%");
                ASPxSplitter1.Panes[0].Size = new Unit(s1);
                ASPxSplitter1.Panes[1].Size = new Unit(s2);
            }
            catch {
                // Set Splitter to defaults 
                ASPxSplitter1.Panes[0].Size = new Unit("70%");
                ASPxSplitter1.Panes[1].Size = new Unit("30%");
                return;
            }
        }
        #endregion


        #region --- Helper Methods ---

        /// <summary>
        /// Shared link texts and the title come from the helper; the column chooser link and the
        /// popup header share one resource string.
        /// </summary>
        private void ApplyTextResources()
        {
            _helper.SetCommonTextResources(hlSwitchToFlat, hlSwitchToHierarchy, litTitle);
            hlAddRemoveFields.Text = Resources.Resources.AddRemoveColumns;
            popupFieldChooser.HeaderText = Resources.Resources.AddRemoveColumns;
            hlPrintableVersion.Text = Resources.Resources.PrintableVersion;
        }

        #endregion

    }
}
