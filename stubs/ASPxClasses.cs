// Stand-in for the DevExpress web controls, which no package registry serves: the few members that this
// module calls, written from its callers; each control renders plain HTML.
namespace DevExpress.Utils {
    public enum DefaultBoolean {
        True,
        False,
        Default
    }
}

namespace DevExpress.Web.ASPxClasses {
    #region Using Directives

    using System.Web.UI;
    using System.Web.UI.WebControls;

    #endregion

    /// <summary>
    /// The base of the stand-in controls: a plain web control.
    /// </summary>
    public abstract class ASPxWebControl : WebControl {
        protected ASPxWebControl(HtmlTextWriterTag tag) : base(tag) {
        }

        protected static void RenderHeaderCell(HtmlTextWriter writer, string caption, Unit width) {
            if (!width.IsEmpty)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, width.ToString());
            writer.RenderBeginTag(HtmlTextWriterTag.Th);
            writer.WriteEncodedText(caption);
            writer.RenderEndTag();
        }
    }
}
