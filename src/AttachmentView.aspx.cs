/*
 * Shows a DataSet of file rows in a DevExpress grid, with a printable layout turned on by the
 * query string value print=1. Page_Load hands loading to a lazily built presenter. BindDataToView
 * binds the data, then adds an icon column and a link column. Their per-row templates find each
 * row through the grid key. Finally every column is sized from ColumnProps or hidden.
 * Page_PreRender later sets the printable-version link and applies print-mode visibility and the
 * localized texts, and page state is kept in session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using SelraNia.Common.Types;
using SelraNia.Common.Utilities;
using SelraNia.Web.Views.Presenters;
using SelraNia.Web.Views.Common.Interfaces;
using SelraNia.Web.Views.Rich.Code;
using DevExpress.Utils;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxEditors;
using System.IO;

namespace SelraNia.Web.Views.Rich
{
	public partial class AttachmentView : DataBoundViewPage, IAttachmentView
	{
		#region Constants
		private const string ImageColumnName = "imgColumn";
		private const string LinkColumnName = "linkColumn";
		/// <summary>
		/// A single space is used both as the name of the empty DataTable column added for
		/// right-to-left cultures and as its ColumnProps key, so that column gets its 1% width
		/// instead of being hidden.
		/// </summary>
		private const string RightToLeftHelperColumnName = " ";
		#endregion

		#region Fields
		/// <summary>
		/// Backing field for Presenter, which creates the presenter on first access.
		/// </summary>
		private AttachmentViewPresenter _presenter;
		#endregion

		#region Properties
		protected override PageStatePersister PageStatePersister
		{
			// Each access builds a new SessionPageStatePersister for this page, so view state is
			// kept in session instead of in a hidden form field.
			get { return new SessionPageStatePersister(this); }
		}

		private AttachmentViewPresenter Presenter
		{
			get
			{
				// Page_Load, BasePresenter and AddLinkColumn all go through this getter, so
				// whichever runs first creates the single presenter bound to this view.
				if (_presenter == null)
				{
					_presenter = new AttachmentViewPresenter(this);
				}

				return _presenter;
			}

			set
			{
				_presenter = value;
			}
		}

		public override BaseViewPresenter BasePresenter
		{
			get { return Presenter; }
		}
		#endregion

		#region Methods
		protected void Page_Load(object sender, EventArgs e)
		{
			Presenter.Load();
		}

		protected void Page_PreRender(object sender, EventArgs e)
		{
			// Runs after loading and binding, so the print-mode settings and texts set here are
			// the last ones applied before rendering.
			SetPrintableVersionUrl();
			ApplyPrintModeSettings();
			ApplyTextResources();
		}

		private void SetTopDivStyle(int margin)
		{
			// Replaces the whole style attribute, so any other inline style on divTop is dropped.
			divTop.Attributes["style"] = "margin: " + margin + "px";
		}

		public override void PrepareViewForCompactMode()
		{
			// A print request always gets the full layout with the header, even when compact mode
			// is requested.
			if (IsPrintMode())
			{
				PrepareViewForFullMode();
				return;
			}

			divHeader.Visible = false;
			SetTopDivStyle(7);
		}

		public override void PrepareViewForFullMode()
		{
			divHeader.Visible = true;
			SetTopDivStyle(3);
		}

		public override void BindDataToView()
		{
            // The order matters: the right-to-left helper column must be in the DataSource before
            // binding, the special columns are added after binding, and widths are applied last so
            // they also reach the icon and link columns.
            PrepareGridForCulture();
			BindGrid();
			AddSpecialColumns();
			SetColumnWidthAndVisibility();
		}

	    /// <summary>
	    /// Keys are either data field names, matched through a column's FieldName, or the names of
	    /// the added columns, matched through Name. For example the Note column gets 20% and left
	    /// alignment, and the icon column a fixed 22 pixels.
	    /// </summary>
	    private readonly Dictionary<string, ColumnProperties> ColumnProps = new Dictionary<string, ColumnProperties>
	        {
	            {AttachmentColumnTypeEnum.ColumnName.ToString(), new ColumnProperties(Unit.Percentage(15), HorizontalAlign.NotSet)},
	            {AttachmentColumnTypeEnum.Note.ToString(), new ColumnProperties(Unit.Percentage(20), HorizontalAlign.Left)},
	            {AttachmentColumnTypeEnum.FileName.ToString(), new ColumnProperties(Unit.Percentage(30), HorizontalAlign.NotSet)},
	            {AttachmentColumnTypeEnum.Type.ToString(), new ColumnProperties(Unit.Percentage(15), HorizontalAlign.NotSet)},
	            {LinkColumnName, new ColumnProperties(Unit.Percentage(24), HorizontalAlign.Left)},
	            {ImageColumnName, new ColumnProperties(Unit.Pixel(22), HorizontalAlign.NotSet)},
	            {RightToLeftHelperColumnName, new ColumnProperties(Unit.Percentage(1), HorizontalAlign.NotSet)}
	        };

		/// <summary>
		/// FieldName is checked before Name. The icon column has an empty FieldName, so it matches
		/// through "imgColumn". The link column's FieldName "BindableName" is not a key, so it
		/// matches through "linkColumn". Any column in neither set, such as Extension, is hidden.
		/// </summary>
		private void SetColumnWidthAndVisibility()
		{
			foreach (GridViewDataColumn gridColumn in gridControl.Columns)
			{
                if (ColumnProps.ContainsKey(gridColumn.FieldName))
                {
                    gridColumn.Width = ColumnProps[gridColumn.FieldName].Width;
                    gridColumn.CellStyle.HorizontalAlign = ColumnProps[gridColumn.FieldName].HorizontalAlign;
                }
                else if (ColumnProps.ContainsKey(gridColumn.Name))
                {
                    gridColumn.Width = ColumnProps[gridColumn.Name].Width;
                    gridColumn.CellStyle.HorizontalAlign = ColumnProps[gridColumn.Name].HorizontalAlign;
                }
                else
                {
                    gridColumn.Visible = false;
                }
			}
		}

		private void AddSpecialColumns()
		{
			AddFileIconColumn();
			AddLinkColumn();
		}

		private void AddFileIconColumn()
		{
			// GetIconColumn reuses a column that already exists on the grid, so binding again
			// within the page's life does not add a second icon column.
			GridViewDataTextColumn iconColumn = GetIconColumn();
			// Index 0 puts the icon first. The template, not a data field, fills each cell.
			iconColumn.VisibleIndex = 0;
			iconColumn.CellStyle.HorizontalAlign = HorizontalAlign.Left;
			iconColumn.FieldName = string.Empty;
			iconColumn.Name = ImageColumnName;
			iconColumn.Caption = " ";
			// The chained assignment turns off grouping, sorting and dragging in a single
			// statement.
			iconColumn.Settings.AllowGroup = iconColumn.Settings.AllowSort = iconColumn.Settings.AllowDragDrop = DefaultBoolean.False;
			iconColumn.DataItemTemplate = new FileIconTemplate(DataSource);
		}

		private GridViewDataTextColumn GetIconColumn()
		{
            GridViewDataTextColumn column;
			// A lookup by a name the collection does not hold returns null, which is the signal to
			// create and add the column.
			if (gridControl.Columns[ImageColumnName] == null)
			{
                column = new GridViewDataTextColumn();
                gridControl.Columns.Add(column);
			}
			else
			{
                column = (GridViewDataTextColumn)gridControl.Columns[ImageColumnName];
			}

		    return column;
		}

		/// <summary>
		/// Set up the same way as the icon column, but the cell shows an anchor built by
		/// LinkTemplate.
		/// </summary>
		private void AddLinkColumn()
		{
		    GridViewDataTextColumn linkColumn = GetLinkColumn();

			linkColumn.CellStyle.HorizontalAlign = HorizontalAlign.Left;
			linkColumn.FieldName = "BindableName";
			linkColumn.Name = LinkColumnName;
			// The header borrows the caption of the FileName data column, so it matches that
			// column's text.
			linkColumn.Caption = DataSource.Tables[0].Columns["FileName"].Caption;
			linkColumn.DataItemTemplate = new LinkTemplate(Presenter, DataSource);
		}

		private GridViewDataTextColumn GetLinkColumn()
		{
            GridViewDataTextColumn column;
			if (gridControl.Columns[LinkColumnName] == null)
			{
                column = new GridViewDataTextColumn();
                gridControl.Columns.Add(column);
                // The position is set only when the column is first created, so a reused column
                // keeps whatever index it already has.
                column.VisibleIndex = 5;
			}
			else
			{
			    column = (GridViewDataTextColumn) gridControl.Columns[LinkColumnName];
			}

		    return column;
		}

		private void BindGrid()
		{
			gridControl.DataSource = DataSource;
			gridControl.DataMember = DataMember;
			gridControl.KeyFieldName = KeyFieldName;
			gridControl.HtmlDataCellPrepared += gridControl_HtmlDataCellPrepared;
			gridControl.DataBind();
		}

		/// <summary>
		/// Cells with no value and template-driven columns (icon, link) are left as they are.
		/// Strings are trimmed, HTML-encoded and given line breaks, and DateTime values are
		/// formatted by the presenter. Other types keep the grid's own rendering.
		/// </summary>
		private void gridControl_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
		{
			if (e == null || e.CellValue == null || e.DataColumn.DataItemTemplate != null)
			{
				return;
			}

			if (e.CellValue.GetType() == typeof(string))
			{
				// Encoding comes before the Replace so the inserted <br/> is not escaped. For
				// example "a\r\nb " becomes "a<br/>b".
				e.Cell.Text = Server.HtmlEncode(e.CellValue.ToString().Trim()).Replace("\r\n", "<br/>");
				if (e.Cell.Text == string.Empty)
				{
					// A blank string becomes a non-breaking space so the cell does not render
					// empty.
					e.Cell.Text = "&nbsp;";
				}
			}
			else if (e.CellValue.GetType() == typeof(DateTime))
			{
				e.Cell.Text = Presenter.GetDateString((DateTime)e.CellValue);
			}
		}

		/// <summary>
		/// Does anything only when the current UI culture writes right to left. It reads the first
		/// table of DataSource, so at least one table must exist.
		/// </summary>
		private void PrepareGridForCulture()
		{
			if (Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft)
			{
				gridControl.Attributes.Add("DIR", "RTL");
				// The Contains check stops a second helper column from being added when data is
				// bound again.
				if (!DataSource.Tables[0].Columns.Contains(RightToLeftHelperColumnName))
				{
					DataColumn helperColumn = new DataColumn(RightToLeftHelperColumnName);
					DataSource.Tables[0].Columns.Add(helperColumn);
				}
			}
		}

		private void SetPrintableVersionUrl()
		{
			// Appends print=1 to the current query string, so the printable copy opens with the
			// same parameters.
			hlPrintableVersion.NavigateUrl = "AttachmentView.aspx?" + Request.QueryString + "&print=1";
		}

		private void ApplyPrintModeSettings()
		{
			// In print mode the printable-version link is hidden, the print block is shown, and
			// row focus is turned off so no row is highlighted.
			bool printMode = IsPrintMode();
			hlPrintableVersion.Visible = !printMode;
			divPrint.Visible = printMode;
			gridControl.SettingsBehavior.AllowFocusedRow = !printMode;
		}

		private void ApplyTextResources()
		{
			lblPrint.Text = Resources.Resources.Print;
			hlPrintableVersion.Text = Resources.Resources.PrintableVersion;
		}

		private bool IsPrintMode()
		{
			int print;
			// A missing or non-numeric value leaves print at 0, so only a value that parses to
			// exactly 1 counts as print mode.
			int.TryParse(Request.QueryString["print"], out print);
			return print == 1;
		}
        #endregion

        #region Class FileIconTemplate
        /// <summary>
        /// Builds one image per grid row, chosen from the row's Extension value. The image is the
        /// PNG of that name in the file-type folder, or the "unknown" image when there is no match.
        /// </summary>
        private class FileIconTemplate : ITemplate
        {
            #region Constants
            private const string FileTypesPath = "~/images/FileTypes";
            private const string FileTypesPathFormat = "~/images/FileTypes/{0}.png";
            private const string UnknownFileType = "unknown";
            #endregion

            #region Properties
            public DataSet DataSource { get; set; }
            /// <summary>
            /// Lower-cased file names without their extensions from the file-type image folder.
            /// They are cached application-wide for 31 days with no sliding expiration, so an image
            /// added to the folder is not picked up until the entry expires.
            /// </summary>
            private List<string> AvailableExtensions
            {
                get
                {
                    if (System.Web.HttpContext.Current.Cache["AvailableExtensions"] == null)
                    {
                        string[] files = Directory.GetFiles(System.Web.HttpContext.Current.Server.MapPath(FileTypesPath));
                        List<string> extensionsList = new List<string>();
                        foreach (string file in files)
                        {
                            extensionsList.Add(Path.GetFileNameWithoutExtension(file).ToLower());
                        }
                        System.Web.HttpContext.Current.Cache.Add("AvailableExtensions", extensionsList, null,
                                              DateTime.Now.AddDays(31), System.Web.Caching.Cache.NoSlidingExpiration,
                                              System.Web.Caching.CacheItemPriority.Normal, null);
                    }

                    return (List<string>)System.Web.HttpContext.Current.Cache["AvailableExtensions"];
                }
            }
            #endregion
            #region Constructor
            public FileIconTemplate(DataSet datasource)
            {
                DataSource = datasource;
            }
            #endregion

            #region ITemplate Members

            public void InstantiateIn(Control container)
            {
                ASPxImage icon = new ASPxImage();
                GridViewDataItemTemplateContainer gridContainer = (GridViewDataItemTemplateContainer)container;
                // Rows.Find needs a primary key on the first table, and the cast requires the grid
                // key value to be a boxed long.
                DataRow row = DataSource.Tables[0].Rows.Find((long)gridContainer.KeyValue);
                icon.ImageUrl = GetImageURL(row[AttachmentColumnTypeEnum.Extension.ToString()].ToString());
                container.Controls.Add(icon);
            }
            #endregion

            #region Helper Methods
            /// <summary>
            /// A leading dot is dropped and the match ignores case, but the URL keeps the original
            /// casing. For example ".PDF" matches "pdf" and gives "~/images/FileTypes/PDF.png".
            /// </summary>
            private string GetImageURL(string extension)
            {
                if (extension.StartsWith("."))
                {
                    extension = extension.Substring(1);
                }

                if (AvailableExtensions.Contains(extension.ToLower()))
                {
                    return string.Format(FileTypesPathFormat, extension);
                }

                return (string.Format(FileTypesPathFormat, UnknownFileType));
            }
            #endregion
        }
        #endregion

        #region Class LinkTemplate
        /// <summary>
        /// Builds one anchor per grid row. The row's BindableName is the text, and the target URL
        /// comes from the presenter.
        /// </summary>
        private class LinkTemplate : ITemplate
        {
            #region Properties
            public DataSet DataSource { get; set; }
            public AttachmentViewPresenter Presenter { get; set; }
            #endregion

            #region Constructor
            public LinkTemplate(AttachmentViewPresenter presenter, DataSet dataSource)
            {
                DataSource = dataSource;
                Presenter = presenter;
            }
            #endregion

            public void InstantiateIn(Control container)
            {
                // If either value is null the cell gets no control and stays empty.
                if (DataSource == null || Presenter == null)
                {
                    return;
                }

                GridViewDataItemTemplateContainer gridContainer = (GridViewDataItemTemplateContainer)container;
                DataRow row = DataSource.Tables[0].Rows.Find((long)gridContainer.KeyValue);
                // This reads the FileExtension column, which is not the Extension column used for
                // the icon.
                string extentionFromDb = row[AttachmentColumnTypeEnum.FileExtension.ToString()].ToString();
                string url = Presenter.GetNavigateURL(row, (long)gridContainer.KeyValue, extentionFromDb);
                // The URL is passed by reference, so Validate may replace it before it is used as
                // the link target.
                UriUtility.Validate(ref url, true, true);

                HtmlAnchor link = new HtmlAnchor();
                link.InnerText = row["BindableName"].ToString();
                link.HRef = url;
                // Appending the item index gives each anchor a different name. Target "new" is a
                // named window, so every link reuses that same window.
                link.Name = "attachmentUrl" + gridContainer.ItemIndex;
                link.Target = "new";
                container.Controls.Add(link);
            }
            
            [Obsolete("Use UriUtility methods instead of GetAttachmentUrl.", true)]
            private static string GetAttachmentUrl(string url)
            {
                Uri uri = null;
                if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri) && !url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    if (Uri.TryCreate("http://" + url, UriKind.RelativeOrAbsolute, out uri))
                    {
                        url = "http://" + url;
                    }
                    else if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    {
                        url = "file://" + url;
                    }
                }

                return url;
            }
        }
        #endregion

        /// <summary>
        /// Width and cell alignment pair for one entry of ColumnProps.
        /// </summary>
        private class ColumnProperties
        {
            public Unit Width { get; set; }
            public HorizontalAlign HorizontalAlign { get; set; }
            public ColumnProperties(Unit width, HorizontalAlign horizontalAlign)
            {
                Width = width;
                HorizontalAlign = horizontalAlign;
            }
        }
	}
}
