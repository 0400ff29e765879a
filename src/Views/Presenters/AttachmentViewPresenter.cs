namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using System;
    using System.Data;
    using System.Web;

    using SelraNia.Common.DataAccess;
    using SelraNia.Common.Types;
    using SelraNia.Web.Views.Common.Interfaces;

    #endregion

    public class AttachmentViewPresenter : BaseViewPresenter {

        #region --- Fields ---

        public const string KeyFieldName = "ID";
        public const string TableName = "Attachments";
        private const string AttachmentUrlFormat = "../Attachment.aspx?accountID={0}&documentID={1}&attachmentID={2}&attachmentName={3}";

        private static readonly AttachmentColumnTypeEnum[] CaptionedColumns = {
            AttachmentColumnTypeEnum.ColumnName, AttachmentColumnTypeEnum.Note, AttachmentColumnTypeEnum.FileName, AttachmentColumnTypeEnum.Type
        };

        private readonly IAttachmentView _view;

        #endregion

        public AttachmentViewPresenter(IAttachmentView view) : base(view) {
            _view = view;
        }

        #region --- Methods ---

        /// <summary>
        /// Reads the attachments of the view's document and binds them to the view.
        /// </summary>
        public void Load() {
            DataTable table = DocumentData.GetAttachments(_view.DocID);
            foreach (AttachmentColumnTypeEnum column in CaptionedColumns)
                table.Columns[column.ToString()].Caption = Resources.Resources.ResourceManager.GetString("Attachment" + column);
            SetDataSource(_view, table, TableName, KeyFieldName);
            ApplyViewMode();
            _view.BindDataToView();
        }

        public string GetDateString(DateTime date) {
            return date.ToString();
        }

        /// <summary>
        /// Gets the address that an attachment opens: its own for a link, the attachment page for a file.
        /// </summary>
        /// <param name="row">The attachment's row.</param>
        /// <param name="id">The attachment's ID.</param>
        /// <param name="extension">The stored file's extension; empty for a link.</param>
        public string GetNavigateURL(DataRow row, long id, string extension) {
            string fileName = row[AttachmentColumnTypeEnum.FileName.ToString()].ToString();
            if (string.IsNullOrEmpty(extension))
                return fileName;

            return string.Format(AttachmentUrlFormat, HttpUtility.UrlEncode(HttpContext.Current.Request.QueryString["UserID"]),
                _view.DocID, id, HttpUtility.UrlEncode(fileName));
        }

        #endregion
    }
}
