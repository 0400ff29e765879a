namespace SelraNia.Web.Views.Rich.ItemPreview {
    using System;

    /// <summary>
    /// Represents an error that occurs while creating an item preview.
    /// </summary>
    public class ItemPreviewException : ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the ItemPreviewException class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public ItemPreviewException(string message) : base(message)
        {}

        /// <summary>
        /// Initializes a new instance of the ItemPreviewException class.
        /// </summary>
        /// <param name="message">Exception message.</param>
        /// <param name="innerException">Inner exception.</param>
        public ItemPreviewException(string message, Exception innerException) : base(message, innerException)
        {}
    }
}
