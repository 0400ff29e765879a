// Stand-in for the DevExpress splitter (no package registry serves it): its panes side by side in one table row.
namespace DevExpress.Web.ASPxSplitter {
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using DevExpress.Web.ASPxClasses;

    #endregion

    [ParseChildren(false), PersistChildren(true)]
    public class ASPxSplitter : ASPxWebControl {
        public ASPxSplitter() : base(HtmlTextWriterTag.Table) {
        }

        /// <summary>
        /// The panes: the <see cref="SplitterContentControl" /> children, in their order.
        /// </summary>
        public IList<SplitterContentControl> Panes {
            get { return Controls.OfType<SplitterContentControl>().ToList(); }
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (SplitterContentControl pane in Panes)
                pane.RenderControl(writer);
            writer.RenderEndTag();
        }
    }

    /// <summary>
    /// A pane of the splitter with its content; a collapsed pane is hidden.
    /// </summary>
    [ParseChildren(false), PersistChildren(true)]
    public class SplitterContentControl : ASPxWebControl {
        public SplitterContentControl() : base(HtmlTextWriterTag.Td) {
        }

        public Unit Size { get; set; }

        public bool Collapsed { get; set; }

        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            base.AddAttributesToRender(writer);
            if (Collapsed)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            else if (!Size.IsEmpty)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Width, Size.ToString());
            writer.AddStyleAttribute(HtmlTextWriterStyle.VerticalAlign, "top");
        }
    }
}
