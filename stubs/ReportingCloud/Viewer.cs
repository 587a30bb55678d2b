// Stand-in for the RDL report reader/renderer (ReportingCloud): the argument groups of the mass-print
// mode and the wait box that the launcher shows while the reader prepares the documents.
using System.Drawing;
using System.Windows.Forms;

namespace ReportingCloud.Viewer
{
    public enum TypeArgs
    {
        GUIDDOCUMENTO,
        DOCUMENTO,
        NOMINA
    }

    public class frmEspere : Form
    {
        public frmEspere()
        {
            Text = "Espere";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 60);
            Controls.Add(new Label { Text = "Espere un momento, preparando los documentos...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
