namespace SelraNia.Web.Views.Rich {
    
    
    public partial class FieldChooser {
        
        /// <summary>
        /// pageBody control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pageBody;
        
        /// <summary>
        /// Head1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        /// form1 control.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// lblAvailableFields control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblAvailableFields;
        
        /// <summary>
        /// lblShowFields control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblShowFields;
        
        /// <summary>
        /// lstAvailableFields control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxListBox lstAvailableFields;
        
        /// <summary>
        /// btnAdd control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnAdd;
        
        /// <summary>
        /// ShowFieldsPanel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel ShowFieldsPanel;
        
        /// <summary>
        /// lstShowFields control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxListBox lstShowFields;
        
        /// <summary>
        /// HiddenRemoveButton control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button HiddenRemoveButton;
        
        /// <summary>
        /// btnRemove control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnRemove;
        
        /// <summary>
        /// lblName control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxLabel lblName;
        
        /// <summary>
        /// NewColumnPanel control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel NewColumnPanel;
        
        /// <summary>
        /// tbNewName control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButtonEdit tbNewName;
        
        /// <summary>
        /// btnNewName control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnNewName;
        
        /// <summary>
        /// btnMoveUp control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnMoveUp;
        
        /// <summary>
        /// btnMoveDown control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnMoveDown;
        
        /// <summary>
        /// btnOK control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnOK;
        
        /// <summary>
        /// btnCancel control.
        /// </summary>
        protected global::DevExpress.Web.ASPxEditors.ASPxButton btnCancel;
    }
}
