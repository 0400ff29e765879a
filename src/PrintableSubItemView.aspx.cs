/*
 * Printable page for the sub-item tree list. Almost all of its behavior lives in a
 * SubItemViewHelper created in the constructor with this page. The page supplies its own controls,
 * its file name and a few settings. Page_Load runs the helper's load and then turns row selection
 * off. PreRender sets the shared texts plus the print label, and the presenter, page state
 * persister and view settings all come from the helper.
 */
using System;
using System.Web.UI;
using SelraNia.Web.Views.Presenters;
using SelraNia.Web.Views.Common.Interfaces;
using SelraNia.Web.Views.Rich.Code;
using DevExpress.Web.ASPxTreeList;
using System.Collections.Generic;
using SelraNia.Common.Types;

namespace SelraNia.Web.Views.Rich
{
	public partial class PrintableSubItemView : DataBoundViewPage, ISubItemView, ISubItemViewPage
	{
		/// <summary>
		/// Created in the constructor so it is ready before any page event, including the
		/// framework's first read of PageStatePersister.
		/// </summary>
		private readonly SubItemViewHelper _helper;

		public PrintableSubItemView()
		{
			_helper = new SubItemViewHelper(this);
		}

		#region ISubItemViewPage Members
	
		public string CurrentAspxFile
		{
			// Passed to the helper in SetViewMode, so the flat and hierarchy links point back to
			// this page.
			get { return "PrintableSubItemView.aspx"; }
		}
	
		public ASPxTreeList TreeListSubItems
		{
			get { return treeListSubItems; }
		}

		protected override PageStatePersister PageStatePersister
		{
			get { return _helper.PageStatePersister; }
		}

		public override BaseViewPresenter BasePresenter
		{
			get { return _helper.Presenter; }
		}

		public bool FlatMode
		{
			get { return _helper.FlatMode; }
		}

		#endregion

		#region ISubItemView Members
		public string ParentFieldName { get; set; }

		public List<string> HiddenColumns { get; set; }
		public List<ColumnWidth> ColumnWidths { get; set; }
		public bool WebSource
		{
			get { return _helper.WebSource; }
		}

		public string RedirectUrl
		{
			get { return _helper.RedirectUrl; }
		}

		public string UserID
		{
			get { return _helper.UserID; }
		}
		#endregion

		protected void Page_Load(object sender, EventArgs e)
		{
			_helper.Page_Load(sender, e);
			// Called after the helper's own load so row selection stays off on the printed tree.
			_helper.ToggleRowSelection(false);
		}

		private void Page_PreRender(object sender, EventArgs e)
		{
			ApplyTextResources();

		}

		#region ISubItemView Members
		public void WriteClientScripts()
		{
			_helper.WriteCommonClientScripts();
		}

		public override void BindDataToView()
		{
			_helper.BindDataToView();
		}

		public void SetSizes()
		{
		}

		public void PrepareViewForCulture()
		{
		    // Only the tree list container is passed; the other three arguments are null.
		    _helper.PrepareViewForCulture(divTreeList, null, null, null);
		}

		public void SetViewMode(bool flatMode)
		{
			// The last argument is null; only the two switch links are given to the helper.
			_helper.SetViewMode(flatMode, CurrentAspxFile, hlSwitchToFlat, hlSwitchToHierarchy, null);
		}

		public override void PrepareViewForCompactMode()
		{
		}

		public override void PrepareViewForFullMode()
		{
		}

		public List<SelectedField> LoadSelectedColumns()
		{
			return _helper.LoadSelectedColumns();
		}
		#endregion

		#region Helper Methods
		private void ApplyTextResources()
		{
			_helper.SetCommonTextResources(hlSwitchToFlat, hlSwitchToHierarchy, litTitle);
			// The print label text is set here, apart from the texts the helper sets.
			lblPrint.Text = Resources.Resources.Print;
		}
		#endregion
	}
}
