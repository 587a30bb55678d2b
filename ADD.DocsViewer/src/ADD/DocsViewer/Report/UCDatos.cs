/*
 * One field of the rendered document: its label and its value from the file.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ADD.DocsViewer.Report
{
    public class UCDatos : UserControl
    {
        public UCDatos(string etiqueta, string valor)
        {
            Label lblValor = new Label { Text = valor, Dock = DockStyle.Fill, AutoEllipsis = true };
            Label lblEtiqueta = new Label { Text = etiqueta, Dock = DockStyle.Left, Width = 160, Font = new Font(Font, FontStyle.Bold) };
            Controls.Add(lblValor);
            Controls.Add(lblEtiqueta);
            Height = 20;
        }

        public bool MostrarEnPantalla
        {
            set { Visible = value; }
        }
    }
}
