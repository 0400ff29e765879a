namespace SelraNia.Web.Views.Common.Interfaces {
    /// <summary>
    /// The attachments of a document.
    /// </summary>
    public interface IAttachmentView : IDataBoundView {
    }
}
