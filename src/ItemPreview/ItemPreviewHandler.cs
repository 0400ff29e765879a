namespace SelraNia.Web.Views.Rich.ItemPreview {
    #region Using Directives

    using System;
    using System.Web;
    using System.Diagnostics;
    using SelraNia.Common.Logging;
    using SelraNia.Common.Types;
    using SelraNia.Server.HttpHandlers;
    using SelraNia.Web.Views.Presenters;

    #endregion

    /// <summary>
    /// An HTTP handler that serves item previews.
    /// </summary>
    public class ItemPreviewHandler : BaseHandler
    {
        #region Properties

        /// <summary>
        /// The ID of the user requiring the item preview.
        /// </summary>
        public long UserID
        {
            // Each property read parses the request value again. A missing or non-convertible
            // value throws ItemPreviewException.
            [DebuggerNonUserCode]
            get { return GetRequestArgument<long>("UserID"); }
        }

        /// <summary>
        /// The ID of the item for which the preview is created.
        /// </summary>
        public long ItemID
        {
            [DebuggerNonUserCode]
            get { return GetRequestArgument<long>("ItemID"); }
        }

        /// <summary>
        /// The ID of the latest activity associated with the item.
        /// </summary>
        public long LastActivityID
        {
            [DebuggerNonUserCode]
            get { return GetRequestArgument<long>("LastActivityID"); }
        }

        /// <summary>
        /// The number of activities associated with the item.
        /// </summary>
        public int ActivityCount
        {
            [DebuggerNonUserCode]
            get { return GetRequestArgument<int>("ActivityCount"); }
        }

        /// <summary>
        /// The timestamp of the request.
        /// </summary>
        public long Timestamp
        {
            // Still required: CreateCacheKey reads it, so a request without Timestamp fails even
            // though the key string ignores it.
            [DebuggerNonUserCode]
            get { return GetRequestArgument<long>("Timestamp"); }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Each handler instance creates its own presenter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ItemPreviewPresenter presenter = new ItemPreviewPresenter();

        #endregion

        #region Interface Implementation

        /// <summary>
        /// Handles an item preview request.
        /// </summary>
        /// <param name="context">Information object for the current HTTP request.</param>
        /// <param name="session">Information object for the requesting user's session.</param>
        /// <returns>Always true.</returns>
        protected override bool HandleRequest(HttpContext context, CommonSessionInfo session)
        {
            string result;
            // Every failure, bad arguments included, is logged with the raw URL. Its HTML-encoded
            // message is then written as the response body, so the method always returns true.
            try
            {
                result = GetPreview(context);
            }
            catch (Exception exception)
            {
                string message = string.Format("Failed to build preview for URL '{0}'.", context.Request.RawUrl);
                Log.GetLog().Error(message, exception);
                result = HttpUtility.HtmlEncode(exception.Message);
            }

            context.Response.Write(result);
            return true;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Gets an item preview by a given context.
        /// </summary>
        /// <param name="context">Information object for the current HTTP request.</param>
        /// <returns>The item preview content.</returns>
        protected string GetPreview(HttpContext context)
        {
            // CreateCacheKey reads all five arguments, so argument errors surface here before the
            // cache is touched.
            ItemPreviewCacheKey key = CreateCacheKey();
            string result = ItemPreviewCache.Instance.Get(context, key);
            if (result == null)
            {
                // On a miss the preview is built and stored. If two requests miss at the same
                // time, both build it, and the later Insert replaces the earlier entry.
                result = BuildPreview();
                ItemPreviewCache.Instance.Insert(context, key, result);
            }
            return result;
        }

        /// <summary>
        /// Creates an item preview.
        /// </summary>
        /// <returns>The preview content.</returns>
        protected string BuildPreview()
        {
            try
            {
                return presenter.BuildPreview(UserID, ItemID, LastActivityID, ActivityCount);
            }
            catch (Exception exception)
            {
                string message = string.Format("Error while trying to create a preview for item #{0}.", ItemID);
                throw new ItemPreviewException(message, exception);
            }
        }

        /// <summary>
        /// Gets a typed value of an argument from the current HTTP context.
        /// </summary>
        /// <typeparam name="T">Argument type.</typeparam>
        /// <param name="name">Argument name.</param>
        /// <returns>Typed value of the request argument.</returns>
        /// <exception cref="ItemPreviewException">The requested argument is invalid (missing or wrong value).</exception>
        private T GetRequestArgument<T>(string name)
        {
            // The HttpRequest indexer looks in the query string, then the form, cookies and server
            // variables, and returns the first match.
            string argument = HttpContext.Current.Request[name];

            if (string.IsNullOrEmpty(argument))
                throw new ItemPreviewException(string.Format("Argument '{0}' isn't provided.", name));

            try
            {
                // Conversion uses the current culture. For example "42" with T = long gives 42.
                return (T) Convert.ChangeType(argument, typeof (T));
            }
            catch
            {
                throw new ItemPreviewException(string.Format("Value '{0}' is invalid for argument '{1}'.", argument, name));
            }
        }

        /// <summary>
        /// Creates a key for storing an item preview in the cache.
        /// </summary>
        /// <returns>Cache key with user ID, item ID, last activity ID, activity count and timestamp.</returns>
        private ItemPreviewCacheKey CreateCacheKey()
        {
            return new ItemPreviewCacheKey
                   {
                       UserID = UserID,
                       ItemID = ItemID,
                       LastActivityID = LastActivityID,
                       ActivityCount = ActivityCount,
                       Timestamp = Timestamp
                   };
        }

        #endregion
    }
}
