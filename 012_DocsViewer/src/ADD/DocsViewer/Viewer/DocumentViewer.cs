/*
 * Document pane: the rendered document on panel1 (one container per section, built by
 * Contenedor), with the buttons to open the raw file and to save the pane as PDF.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.DocsViewer.Viewer
{
    public class DocumentViewer : DockContent
    {
        public Panel panel1;
        public Button btnXML;
        public Button btnImprimir;

        public DocumentViewer()
        {
            panel1 = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = System.Drawing.Color.White };
            btnXML = new Button { Text = "Ver XML", AutoSize = true };
            btnImprimir = new Button { Text = "Guardar PDF", AutoSize = true };
            FlowLayoutPanel botones = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            botones.Controls.Add(btnXML);
            botones.Controls.Add(btnImprimir);
            Controls.Add(panel1);
            Controls.Add(botones);
            ShowHint = DockState.Document;
            CloseButtonVisible = false;
        }
    }
}
