/*
 * Reads the column selection stored in a request cookie and turns it back into a list of selected
 * fields.
 */
namespace SelraNia.Web.Views.Rich.Code {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Web;

    using SelraNia.Common.Types;
    using SelraNia.Common.Utilities;
    using SelraNia.Common.Logging;

    #endregion

    public class SettingsHelper {

        #region --- Fields ---

        public const string SelectedColumnsCookieName = "SelectedColumns";
         #endregion

        #region --- Methods ---


        /// <summary>
        /// Returns null both when the cookie is absent and when deserializing or casting its value
        /// fails; the failure is logged as a warning, not thrown, so callers must treat null as no
        /// saved selection.
        /// </summary>
        public static List<SelectedField> LoadSelectedColumns() {
            List<SelectedField> retList = null;

            HttpCookie c = ReadCookie(SelectedColumnsCookieName);
            if (c == null)
                return retList;

            try {
                retList = (List<SelectedField>) ObjectSerializer.DeserializeObjectFromString(c.Value);
            } catch (Exception ex) {
                Log.GetLog().Warn("LoadSelectedColumns failed.", ex);
            }

            return retList;
        }

       
        #endregion

        public static HttpCookie ReadCookie(string name) {
            return HttpContext.Current.Request.Cookies.Get(name);
        }
    }
}
