/*
 * Pane that shows the raw XML file in a browser control, with a button to close it.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.DocsViewer.Viewer
{
    public class DocumentXMLViewer : DockContent
    {
        public Button btnCerrar;
        public WebBrowser wbXmlViewer;

        public DocumentXMLViewer()
        {
            wbXmlViewer = new WebBrowser { Dock = DockStyle.Fill };
            btnCerrar = new Button { Text = "Cerrar", Dock = DockStyle.Top };
            Controls.Add(wbXmlViewer);
            Controls.Add(btnCerrar);
            Text = "XML";
            ShowHint = DockState.Document;
        }
    }
}
