namespace SelraNia.Common.Types {
    /// <summary>
    /// The columns of the attachments table: Extension is the file name's extension (it picks the icon),
    /// FileExtension the stored file's, empty for a link.
    /// </summary>
    public enum AttachmentColumnTypeEnum {
        ColumnName,
        Note,
        FileName,
        Type,
        Extension,
        FileExtension
    }
}
