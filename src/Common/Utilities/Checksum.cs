namespace SelraNia.Common.Utilities.Checksum {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;

    #endregion

    public static class Checksum {
        public const string ChecksumVariable = "CS";

        /// <summary>
        /// Writes variables as a query string, followed by a checksum over that query string.
        /// </summary>
        /// <param name="variables">The variables, by name.</param>
        /// <returns>name=value&amp;...&amp;CS=checksum</returns>
        public static string Encode(Dictionary<string, string> variables) {
            string query = string.Join("&", variables.Select(v => v.Key + "=" + HttpUtility.UrlEncode(v.Value)));
            using (MD5 md5 = MD5.Create()) {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(query));
                return query + "&" + ChecksumVariable + "=" + BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }
    }
}
