namespace SelraNia.Web.Views.Rich.ItemPreview {
    /// <summary>
    /// Represents the identity of an item preview in the cache.
    /// </summary>
    public class ItemPreviewCacheKey
    {
        /// <summary>
        /// The ID of the user requiring the item preview.
        /// </summary>
        public long UserID { get; set; }

        /// <summary>
        /// The ID of the item for which the preview is created.
        /// </summary>
        public long ItemID { get; set; }

        /// <summary>
        /// The ID of the latest activity associated with the item.
        /// </summary>
        public long LastActivityID { get; set; }

        /// <summary>
        /// The number of activities associated with the item.
        /// </summary>
        public int ActivityCount { get; set; }

        /// <summary>
        /// The timestamp of the request.
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// Builds the cache key string from the user ID, item ID, last activity ID and activity count.
        /// </summary>
        /// <returns>The cache key string.</returns>
        public override string ToString()
        {
            // A new activity or a changed count gives a new key, so an older preview is not served
            // after it. Example: user 5, item 42, last activity 900 and count 3 give
            // "ItemPreview_5_42_900_3". Timestamp is not part of the string.
            return string.Format("ItemPreview_{0}_{1}_{2}_{3}", UserID, ItemID, LastActivityID, ActivityCount);
        }
    }
}
