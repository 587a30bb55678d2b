/*
 * Document pane: the rendered document on panel1 (one container per section, built by
 * Contenedor), with the buttons to open the raw file and to save the pane as PDF.
 */
using System.Drawing;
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

        /// <summary>
        /// Draws the pane with every visible control in it, each clipped to its parent's area.
        /// Mono's Control.DrawToBitmap paints a control alone, without its children.
        /// </summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            base.DrawToBitmap(bitmap, targetBounds);
            Dibujar(this, bitmap, targetBounds.Location, targetBounds);
        }

        private static void Dibujar(Control padre, Bitmap bitmap, Point origen, Rectangle recorte)
        {
            for (int i = padre.Controls.Count - 1; i >= 0; i--)
            {
                Control hijo = padre.Controls[i];
                Rectangle lugar = new Rectangle(origen.X + hijo.Left, origen.Y + hijo.Top, hijo.Width, hijo.Height);
                Rectangle visible = Rectangle.Intersect(lugar, recorte);
                if (!hijo.Visible || visible.Width <= 0 || visible.Height <= 0)
                {
                    continue;
                }
                using (Bitmap parte = new Bitmap(hijo.Width, hijo.Height))
                using (Graphics grafico = Graphics.FromImage(bitmap))
                {
                    hijo.DrawToBitmap(parte, new Rectangle(Point.Empty, hijo.Size));
                    grafico.SetClip(visible);
                    grafico.DrawImage(parte, lugar.Location);
                }
                Rectangle cliente = hijo.ClientRectangle;
                Dibujar(hijo, bitmap, lugar.Location, Rectangle.Intersect(visible, new Rectangle(lugar.X + cliente.X, lugar.Y + cliente.Y, cliente.Width, cliente.Height)));
            }
        }
    }
}
