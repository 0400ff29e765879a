/*
 * Builds the cell contents of tree-list columns: each template looks up the data row whose key
 * matches the cell's node key in the first table of its DataSet and renders an icon, a status icon
 * with text, or a navigation link. The DataSet must be set before the tree list instantiates the
 * templates. Rows are found with Rows.Find, so that table needs a primary key on the same values
 * the tree list uses as node keys.
 */
namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DevExpress.Web.ASPxTreeList;
    using SelraNia.Common.Types;
    using SelraNia.Web.Views.Common.Interfaces;
    using SelraNia.Web.Views.Presenters;

    #endregion

    #region --- Doc Type Icon Column Template ---

    /// <summary>
    /// Shows a 16 by 16 pixel icon telling which of two groups the row's status falls into.
    /// </summary>
    class DocTypeIconColumnTemplate : ITemplate {
        public DataSet DataSource { get; set; }

        public DocTypeIconColumnTemplate(DataSet dataSource) {
            DataSource = dataSource;
        }

        #region ITemplate Members

        public void InstantiateIn(Control container) {
            Image img = new Image();
            TreeListDataCellTemplateContainer cont = (TreeListDataCellTemplateContainer) container;
            DataRow dr = DataSource.Tables[0].Rows.Find(cont.NodeKey);
            // The SpecialStatus value is parsed as a StatusEnum name or number; text that matches
            // neither makes Enum.Parse throw.
            StatusEnum status = (StatusEnum) Enum.Parse(typeof (StatusEnum),
                dr["SpecialStatus"].ToString());

            img.ImageUrl = GetDocImageURL(status);
            img.Height = Unit.Pixel(16);
            img.Width = Unit.Pixel(16);
            container.Controls.Add(img);
        }

        #endregion

        /// <summary>
        /// Sorts statuses into two groups that share one icon each, ActionDoc.gif or
        /// ActionMail.gif; a status listed in neither group throws NotSupportedException instead of
        /// falling back to an icon.
        /// </summary>
        public string GetDocImageURL(StatusEnum status) {
            string ImageURL = string.Empty;

            switch (status) {
                case StatusEnum.Active:
                case StatusEnum.Saved:
                case StatusEnum.Cancelled:
                case StatusEnum.InProcess:
                case StatusEnum.Rejected:
                case StatusEnum.Completed:
                case StatusEnum.Frozen:
                    ImageURL = "Images/SubItemView/ActionDoc.gif";
                    break;

                case StatusEnum.PendingApproval:
                case StatusEnum.Draft:
                case StatusEnum.Received:
                case StatusEnum.Completing:
                case StatusEnum.Queued:
                case StatusEnum.Processed:
                case StatusEnum.ForwardRejected:
                case StatusEnum.ForwardComplete:
                case StatusEnum.ForwardCancel:
                case StatusEnum.Forward:
                case StatusEnum.Sent:
                    ImageURL = "Images/SubItemView/ActionMail.gif";
                    break;
                default:
                    throw new NotSupportedException("Status " + status.ToString() + " is not supported");
            }

            return ImageURL;
        }
    }

    #endregion

    #region --- Status Column Template ---

    /// <summary>
    /// Renders the status icon next to the row's Status text.
    /// </summary>
    class StatusColumnTemplate : ITemplate {
        public DataSet DataSource { get; set; }

        public StatusColumnTemplate(DataSet dataSource) {
            DataSource = dataSource;
        }

        #region ITemplate Members

        public void InstantiateIn(Control container) {
            TreeListDataCellTemplateContainer Cont = (TreeListDataCellTemplateContainer) container;
            DataRow dr = DataSource.Tables[0].Rows.Find(Cont.NodeKey);
            StatusEnum itemStatus = (StatusEnum) Enum.Parse(typeof (StatusEnum),
                dr["SpecialStatus"].ToString());

            Image statusImg = new Image();
            statusImg.ImageUrl = GetImageUrlByItemStatus(itemStatus);
            statusImg.Height = Unit.Pixel(16);
            statusImg.Width = Unit.Pixel(16);

            Label statusTxt = new Label();
            statusTxt.Text = dr["Status"].ToString();

            // A single-row table with two cells keeps the icon and the text side by side, with its
            // margin zeroed.
            Table table = new Table();
            table.Style.Add(HtmlTextWriterStyle.Margin, "0 0 0 0");
            TableRow row = new TableRow();
            TableCell cell1 = new TableCell();
            cell1.Controls.Add(statusImg);
            TableCell cell2 = new TableCell();
            cell2.Controls.Add(statusTxt);

            row.Cells.Add(cell1);
            row.Cells.Add(cell2);
            table.Rows.Add(row);

            container.Controls.Add(table);
        }

        /// <summary>
        /// Maps each status to a status icon, several statuses sharing one; unlisted values fall
        /// back to New.gif rather than throwing, unlike the document-type icon. Being static, it
        /// needs no template instance.
        /// </summary>
        public static string GetImageUrlByItemStatus(StatusEnum itemStatus) {
            string ImageURL = String.Empty;

            switch (itemStatus) {
                case StatusEnum.Active:
                case StatusEnum.Received:
                case StatusEnum.Forward:
                case StatusEnum.Queued:
                    ImageURL = "Images/StatusIcons/New.gif";
                    break;
                case StatusEnum.Saved:
                case StatusEnum.Draft:
                    ImageURL = "Images/StatusIcons/Draft.gif";
                    break;
                case StatusEnum.PendingApproval:
                    ImageURL = "Images/StatusIcons/PendingApproval.gif";
                    break;
                case StatusEnum.Cancelled:
                case StatusEnum.ForwardCancel:
                    ImageURL = "Images/StatusIcons/Cancel.gif";
                    break;
                case StatusEnum.Completed:
                case StatusEnum.ForwardComplete:
                    ImageURL = "Images/StatusIcons/Completed.gif";
                    break;
                case StatusEnum.Frozen:
                case StatusEnum.Processed:
                    ImageURL = "Images/StatusIcons/Frozen.gif";
                    break;
                case StatusEnum.InProcess:
                case StatusEnum.Completing:
                    ImageURL = "Images/StatusIcons/InProcess.gif";
                    break;
                case StatusEnum.Rejected:
                case StatusEnum.ForwardRejected:
                    ImageURL = "Images/StatusIcons/Rejected.gif";
                    break;
                case StatusEnum.Sent:
                    ImageURL = "Images/StatusIcons/Sent.gif";
                    break;
                default:
                    ImageURL = "Images/StatusIcons/New.gif";
                    break;
            }
            return ImageURL;
        }

        #endregion
    }

    #endregion

    #region --- Link Template ---

    /// <summary>
    /// Renders the row's text as an anchor to the URL the presenter builds for the item, opened in
    /// the top-level window.
    /// </summary>
    class LinkTemplate : ITemplate {

        public DataSet DataSource { get; set; }

        public SubItemViewPresenter Presenter { get; set; }

        public LinkTemplate(SubItemViewPresenter presenter, DataSet dataSource) {
            DataSource = dataSource;
            Presenter = presenter;
        }

        #region ITemplate Members

        public void InstantiateIn(Control container) {
            // With no data or no presenter the cell is left empty instead of failing.
            if (DataSource == null || Presenter == null)
                return;

            TreeListDataCellTemplateContainer cont = (TreeListDataCellTemplateContainer) container;
            DataRow dr = DataSource.Tables[0].Rows.Find(cont.NodeKey);

            string strNodeKey = cont.NodeKey;

            // Remove non number values from the ID
            if (strNodeKey.Contains("-"))
                strNodeKey = strNodeKey.Remove(strNodeKey.IndexOf("-"));

            // Only the part before the first hyphen reaches Convert.ToInt64, so a key of "1234-2"
            // yields item 1234; a remaining non-numeric part makes the conversion throw.
            string strNavigate = Presenter.GetNavigateUrl(Convert.ToInt64(strNodeKey));
            HtmlAnchor a = new HtmlAnchor();
            // The link text comes from the column whose name is the Text member of ColumnTypeEnum.
            a.InnerText = dr[ColumnTypeEnum.Text.ToString()].ToString();
            a.HRef = strNavigate;
            // The anchor name uses the full node key, hyphen suffix included, so rows sharing an
            // item number still get distinct names.
            a.Name = "subItemUrl" + cont.NodeKey;
            a.Target = "_top";
            container.Controls.Add(a);
        }

        #endregion

        #endregion
    }
}
