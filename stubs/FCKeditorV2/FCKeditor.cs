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

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Page.ClientScript.RegisterClientScriptBlock(typeof(FCKeditor), "FCKUpdateLinkedField",
                "function FCKUpdateLinkedField(id) { }", true);
        }
    }
}
