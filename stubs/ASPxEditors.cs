// Stand-in for the DevExpress editors (no package registry serves them): plain ASP.NET controls, and a list box
// whose items, as client script leaves them, travel back to the server with the post.
namespace DevExpress.Web.ASPxEditors {
    #region Using Directives

    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using DevExpress.Web.ASPxClasses;

    #endregion

    public class ASPxImage : Image {
    }

    public class ASPxLabel : Label {
    }

    public class ASPxButton : Button {
    }

    public class ASPxButtonEdit : TextBox {
    }

    public class ListEditItem {
        public ListEditItem(string text, object value) {
            Text = text;
            Value = value;
        }

        public string Text { get; set; }

        public object Value { get; set; }
    }

    public class ListEditItemCollection : List<ListEditItem> {
        public void Add(string text, object value) {
            Add(new ListEditItem(text, value));
        }
    }

    /// <summary>
    /// A list box rendered as a select element; on submit its options, as [text, value] pairs in JSON, are
    /// written to a hidden field that carries them back as the control's post data.
    /// </summary>
    public class ASPxListBox : ASPxWebControl, IPostBackDataHandler {
        public ASPxListBox() : base(HtmlTextWriterTag.Select) {
            Items = new ListEditItemCollection();
            ItemStyle = new TableItemStyle();
        }

        public ListEditItemCollection Items { get; private set; }

        public TableItemStyle ItemStyle { get; private set; }

        private string StateID {
            get { return ClientID + "_State"; }
        }

        protected override void OnPreRender(System.EventArgs e) {
            base.OnPreRender(e);
            Page.ClientScript.RegisterOnSubmitStatement(GetType(), ClientID, string.Format(
                "document.getElementById('{0}').value = JSON.stringify(Array.prototype.map.call(" +
                "document.getElementById('{1}').options, function (o) {{ return [o.text, o.value]; }}));",
                StateID, ClientID));
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer) {
            base.AddAttributesToRender(writer);
            // This stub always renders ten visible rows, whereas the DevExpress list box takes its
            // height from its own settings.
            writer.AddAttribute(HtmlTextWriterAttribute.Size, "10");
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            foreach (ListEditItem item in Items) {
                ItemStyle.AddAttributesToRender(writer);
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value.ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.WriteEncodedText(item.Text);
                writer.RenderEndTag();
            }
        }

        public override void RenderEndTag(HtmlTextWriter writer) {
            base.RenderEndTag(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, StateID);
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }

        /// <summary>
        /// This always returns false, so ASP.NET never calls RaisePostDataChangedEvent, and that
        /// method's body is empty anyway. The DevExpress list box raises SelectedIndexChanged on
        /// the server when a post changes its selection.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection) {
            string state = postCollection[postDataKey];
            if (string.IsNullOrEmpty(state))
                return false;

            Items.Clear();
            foreach (string[] pair in new JavaScriptSerializer().Deserialize<string[][]>(state))
                Items.Add(pair[0], pair[1]);
            return false;
        }

        public void RaisePostDataChangedEvent() {
        }
    }
}
