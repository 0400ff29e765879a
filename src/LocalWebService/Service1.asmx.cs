/*
 * Exposes a script-callable web method that returns a document's subject and HTML preview,
 * optionally rewritten for display inside the web client. GetDocPreview parses the IDs, asks
 * SubItemViewPresenter for the preview and, for web sources, passes it through FixDocPreview. That
 * method rewrites custom-scheme links, attachment links and activity links, then makes untargeted
 * anchors open in a new window.
 */
namespace SelraNia.Web.Views.Rich.LocalWebService {
    using System;
    using System.Web;
    using System.Web.Services;
    using System.Collections.Generic;
    using SelraNia.Web.Views.Presenters;
    using SelraNia.Common.Utilities.Checksum;
    using SelraNia.Common.DocPreview;
    using System.Text.RegularExpressions;

    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class Services : System.Web.Services.WebService {

        /// <summary>
        /// Returns two strings, subject then HTML; if either ID fails to parse, both are empty.
        /// Session state is enabled for this method.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public string[] GetDocPreview(string userIDString, string docIDString, string redirectUrl, bool webSource) {

            long docID = 0;
            // The document ID may carry a hyphen suffix, which FixDocIDString strips before
            // parsing.
            if (!long.TryParse(FixDocIDString(docIDString), out docID))
                return new string[] { String.Empty, String.Empty };

            long userID = 0;
            if (!long.TryParse(userIDString, out userID))
                return new string[] { String.Empty, String.Empty };


            string subject;
            string retHTML = SubItemViewPresenter.GetDocPreview(userID, docID, out subject);

            if (webSource) {
                retHTML = FixDocPreview(retHTML, redirectUrl);
            }
           
            return new string[] { subject, retHTML};

        }

        public string FixDocPreview(string retHTML, string redirectUrl) {
            retHTML = retHTML.Replace("target=\"_self\"", "");

            // Fix Selrania://xx/yy links
            string strurl="selrania://";
            int intlen = strurl.Length;
            int intpos = retHTML.IndexOf(strurl);
            while (intpos > -1) {
                int intend = retHTML.IndexOf("\"", intpos);
                if (intend == -1)
                    break;
                // Strip out url and build link
                string strlink = retHTML.Substring(intpos, intend - intpos);
                int intstart = intlen;
                int intend2 = strlink.IndexOf('/', intlen) + 1;
                // A link without a second slash is skipped by searching on from just past its
                // prefix.
                if (intend2 == 0) {
                    // No second segment: leave the link as it is
                    intpos = retHTML.IndexOf(strurl, intpos + intlen);
                    continue;
                }
                string strvar1 = strlink.Substring(intstart, intend2 - 1 - intstart);
                long lngID;
                // A segment that doesn't parse leaves its value at 0.
                long.TryParse(strvar1, out lngID);
                strvar1 = strlink.Substring(intend2, strlink.Length - intend2);
                long lngAtt;
                long.TryParse(strvar1, out lngAtt);

                if (lngAtt != -1 && lngID != -1) {
                    Dictionary<string, string> newVariables = new Dictionary<string, string>();
                    newVariables.Add("D", lngAtt.ToString());
                    string element;
                    // The replacement ends with a quote and a target attribute, so the href's own
                    // closing quote closes target="_top"; a given redirect URL is URL-encoded
                    // ahead of the checksummed variables.
                    if (!string.IsNullOrEmpty(redirectUrl))
                        element = string.Format("../Web/ViewItem.aspx?RedirectUrl={0}&{1}\" target=\"_top", HttpUtility.UrlEncode(redirectUrl), Checksum.Encode(newVariables));
                    else
                        element = string.Format("../Web/ViewItem.aspx?{0}\" target=\"_top", Checksum.Encode(newVariables));

                    retHTML = retHTML.Replace(strlink, element);
                }
                // Next url
                intpos = retHTML.IndexOf(strurl);
            }

            // Absolute Attachment.aspx links become relative ones that carry the account, document
            // and attachment IDs plus the link text as attachmentName, and open in a new window.
            Regex regexpAttachment = new Regex(@"http:\/\/([A-Za-z0-9_\.]*\/)+Attachment\.aspx\?accountID=(?<AccountID>\d+)\&documentID=(?<DocID>\d+)\&attachmentID=(?<AttachmentID>\d+).*?>(?<Name>.+)<\/a>", RegexOptions.IgnoreCase | RegexOptions.Multiline); 
            foreach (Match m in regexpAttachment.Matches(retHTML)) {

                // Pass account to Attachment link
                string attURL = "..\\Attachment.aspx?accountID=" + m.Groups["AccountID"].Value + "&documentID=" + m.Groups["DocID"].Value + "&attachmentID=" + m.Groups["AttachmentID"].Value + "&attachmentName=" + m.Groups["Name"].Value + "\" target=\"_blank\">" + m.Groups["Name"].Value + "</a>";
                retHTML = retHTML.Replace(m.Value, attURL);
            }

            retHTML = CDocPreviewManipulator.ConvertToWebActivityLinks(retHTML, "../");

            // Open all new links in _blank
            intpos = retHTML.IndexOf("<a ", StringComparison.InvariantCultureIgnoreCase);
            // Inserts target="_blank" right after "<a " in each anchor tag with no target
            // attribute before its first ">", then resumes searching after that ">".
            while (intpos > -1) {
                int intend = retHTML.IndexOf(">", intpos, StringComparison.InvariantCultureIgnoreCase);
                // Make sure we arent overwriting a current target attibute
                if (retHTML.IndexOf("target=", intpos, intend - intpos, StringComparison.InvariantCultureIgnoreCase) == -1)
                    retHTML = retHTML.Insert(intpos+3, "target=\"_blank\"");
                // Next link
                intpos = retHTML.IndexOf("<a ", retHTML.IndexOf(">", intpos), StringComparison.InvariantCultureIgnoreCase);
            }

            return retHTML;
        }

        private string FixDocIDString(string docIDString) {
            if (docIDString.Contains("-"))
                docIDString = docIDString.Remove(docIDString.IndexOf("-"));
            return docIDString;
        }
    }
}
