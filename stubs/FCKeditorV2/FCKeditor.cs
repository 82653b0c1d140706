// Stand-in for the FCKeditor rich-text control (FredCK.FCKeditorV2): a plain multi-line text box
// that keeps its value across postbacks. The rows register FCKUpdateLinkedField on submit; this
// control defines that script function, which has nothing to copy back here.
using System;
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : TextBox
    {
        public FCKeditor()
        {
            TextMode = TextBoxMode.MultiLine;
            Rows = 6;
            Columns = 60;
        }

        /// <summary>The edited text (HTML in the original editor).</summary>
        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The editor's interface language; a plain text box has none to change.</summary>
        public string DefaultLanguage { get; set; }

        // Defined from Load on, as the row registers its call: a row that the table then drops
        // before rendering still leaves the call in the form's submit script.
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(FCKeditor), "FCKUpdateLinkedField",
                "function FCKUpdateLinkedField(id) { }", true);
        }

        // Mono indents the text after the textarea's opening line break; the browser would keep
        // that indent in the value and post it back, one more on each save.
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(new System.Web.UI.HtmlTextWriter(writer.InnerWriter, ""));
        }
    }
}
