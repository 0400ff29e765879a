namespace SelraNia.Web.Common {
    #region Using Directives

    using DevExpress.Web.ASPxEditors;

    #endregion

    public static class ListEditItemCollectionExtensions {
        /// <summary>
        /// Finds the item whose text, trimmed, equals the given text, trimmed.
        /// </summary>
        /// <returns>The item; null where there is none.</returns>
        public static ListEditItem FindByTextWithTrim(this ListEditItemCollection items, string text) {
            return items.Find(item => item.Text.Trim() == text.Trim());
        }
    }
}
