// Stand-in for the DevExpress popup (no package registry serves it): a hidden box with its header, content and a
// frame for a content URL, and a client object of the control's client ID with SetContentUrl, RefreshContentUrl,
// Show and Hide.
namespace DevExpress.Web.ASPxPopupControl {
    #region Using Directives

    using System.Web.UI;

    using DevExpress.Web.ASPxClasses;

    #endregion

    [ParseChildren(false), PersistChildren(true)]
    public class ASPxPopupControl : ASPxWebControl {
        /// <summary>
        /// In this stub SetContentUrl only stores the address, and the frame loads it on
        /// RefreshContentUrl. In DevExpress, SetContentUrl itself loads the page into the popup.
        /// </summary>
        private const string ClientObjectScript = "window['{0}'] = {{ url: '', " +
            "SetContentUrl: function (url) {{ this.url = url; }}, " +
            "RefreshContentUrl: function () {{ var f = document.getElementById('{0}_Frame'); f.src = this.url; f.style.display = ''; }}, " +
            "Show: function () {{ document.getElementById('{0}').style.display = ''; }}, " +
            "Hide: function () {{ document.getElementById('{0}').style.display = 'none'; }} }};";

        public ASPxPopupControl() : base(HtmlTextWriterTag.Div) {
        }

        public string HeaderText { get; set; }

        protected override void OnPreRender(System.EventArgs e) {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(GetType(), ClientID, string.Format(ClientObjectScript, ClientID), true);
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            base.AddAttributesToRender(writer);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            if (!string.IsNullOrEmpty(HeaderText)) {
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(HeaderText);
                writer.RenderEndTag();
            }
            RenderChildren(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_Frame");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Width, "100%");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Height, "100%");
            writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
            writer.RenderEndTag();
        }
    }

    public class PopupControlContentControl : Control {
    }
}
