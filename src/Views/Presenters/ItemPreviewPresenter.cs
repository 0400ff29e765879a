namespace SelraNia.Web.Views.Presenters {
    #region Using Directives

    using System.Web;

    #endregion

    /// <summary>
    /// Builds the previews that the item preview handler serves.
    /// </summary>
    public class ItemPreviewPresenter {
        /// <summary>
        /// Builds the preview of an item: its subject as a heading, then its stored preview.
        /// </summary>
        /// <param name="userID">The ID of the user requiring the item preview.</param>
        /// <param name="itemID">The ID of the item.</param>
        /// <param name="lastActivityID">The ID of the latest activity associated with the item.</param>
        /// <param name="activityCount">The number of activities associated with the item.</param>
        /// <returns>The preview content.</returns>
        /// <exception cref="System.ArgumentException">No such item.</exception>
        public string BuildPreview(long userID, long itemID, long lastActivityID, int activityCount) {
            string subject;
            string preview = SubItemViewPresenter.GetDocPreview(userID, itemID, out subject);
            return "<h3>" + HttpUtility.HtmlEncode(subject) + "</h3>" + preview;
        }
    }
}
