namespace SelraNia.Web.Views.Rich.ItemPreview {
    #region Using Directives

    using System;
    using System.Web;
    using System.Web.Caching;

    #endregion

    /// <summary>
    /// Represents a cache for item previews.
    /// </summary>
    public class ItemPreviewCache
    {
        #region Constants

        /// <summary>
        /// Timeout (in ms) for the sliding expiration policy.
        /// </summary>
        public const int CACHE_SLIDING_EXPIRATION = 20000; // 20 sec.

        #endregion

        #region Properties

        /// <summary>
        /// Gets the singleton instance of ItemPreviewCache.
        /// </summary>
        public static readonly ItemPreviewCache Instance = new ItemPreviewCache();

        #endregion

        /// <summary>
        /// Retrieves an item preview from the cache.
        /// </summary>
        /// <param name="context">The current HTTP context.</param>
        /// <param name="key">The key representing the item's identity.</param>
        /// <returns>The preview content if found, otherwise null.</returns>
        public string Get(HttpContext context, ItemPreviewCacheKey key)
        {
            try
            {
                // The key string leaves out Timestamp, so requests that differ only in Timestamp
                // share one entry. A miss returns null, which passes through the cast.
                return (string) context.Cache.Get(key.ToString());
            }
            catch (Exception exception)
            {
                // Any cache failure is wrapped, so callers only ever see ItemPreviewException
                // carrying the item ID.
                string message = string.Format("Error while trying to get the preview from the cache for item #{0}.", key.ItemID);
                throw new ItemPreviewException(message, exception);
            }
        }

        /// <summary>
        /// Inserts an item preview into the cache.
        /// </summary>
        /// <param name="context">The current HTTP context.</param>
        /// <param name="key">The key representing the item's identity.</param>
        /// <param name="preview">The item preview to insert.</param>
        public void Insert(HttpContext context, ItemPreviewCacheKey key, string preview)
        {
            try
            {
                // An entry lives as long as it is read at least every 20 seconds (20000 ms). With
                // BelowNormal priority it can also be dropped earlier under memory pressure.
                // Inserting under an existing key replaces that entry.
                context.Cache.Insert(
                    key.ToString(),
                    preview,
                    null /* no file dependency */,
                    Cache.NoAbsoluteExpiration,
                    TimeSpan.FromMilliseconds(CACHE_SLIDING_EXPIRATION),
                    CacheItemPriority.BelowNormal,
                    null /* no callback */);
            }
            catch (Exception exception)
            {
                string message = string.Format("Error while trying to store the preview for item #{0} in the cache.", key.ItemID);
                throw new ItemPreviewException(message, exception);
            }
        }
    }
}
