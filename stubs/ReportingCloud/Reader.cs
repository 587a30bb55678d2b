// Stand-in for the RDL report reader/renderer (ReportingCloud.Reader.Reader). It renders no RDL: its
// window shows the report name and the documents it was asked for and, when given an output path,
// writes a PDF of that content (ReportPdf).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ReportingCloud.Viewer;

namespace ReportingCloud.Reader
{
    public class Reader : Form
    {
        private readonly string rdlName;
        private readonly string output;
        private readonly List<string> documentos = new List<string>();
        private readonly ListBox lstDocumentos = new ListBox { Dock = DockStyle.Fill, HorizontalScrollbar = true };
        private readonly Label pnlImpresion = new Label { Dock = DockStyle.Bottom, Height = 24, Visible = false };

        /// <summary>
        /// args holds one document's variables ("key=value,key=value"); output, when not empty, is
        /// the path of the PDF to write. The other settings are accepted and not used by the stand-in.
        /// </summary>
        public Reader(bool mono, string args, string rdlName, string mode, string prev, string copia, string cancel,
            string user, string psw, string empresa, string output, string session, string valueZero)
        {
            this.rdlName = rdlName;
            this.output = output;
            documentos.Add(args);
            Text = "Reader - " + rdlName;
            ClientSize = new Size(860, 360);
            Controls.Add(lstDocumentos);
            Controls.Add(pnlImpresion);
            Controls.Add(new Label { Text = "Reporte: " + rdlName, Dock = DockStyle.Top, Height = 24 });
            lstDocumentos.Items.AddRange(documentos.ToArray());
        }

        /// <summary>
        /// Mass-print mode: one document per entry of the group's arrays, in the variables of the
        /// constructor's args.
        /// </summary>
        public void InitMasive(TypeArgs tipo, string[] guid, string docModelo, string[] serie, string[] folio, string ejercicio,
            string tipoPeriodo, string periodo, string[] empleado, string[] fechaIni, string[] fechaFin)
        {
            documentos.Clear();
            switch (tipo)
            {
                case TypeArgs.GUIDDOCUMENTO:
                    foreach (string g in guid)
                    {
                        documentos.Add("GUIDDOCUMENTO=" + g);
                    }
                    break;
                case TypeArgs.DOCUMENTO:
                    for (int i = 0; i < serie.Length; i++)
                    {
                        documentos.Add("Documento Modelo=" + docModelo + ",Serie del documento=" + serie[i] + ",Folio del documento=" + folio[i]);
                    }
                    break;
                case TypeArgs.NOMINA:
                    for (int i = 0; i < empleado.Length; i++)
                    {
                        documentos.Add("Ejercicio=" + ejercicio + ",Tipo Periodo=" + tipoPeriodo + ",Periodo=" + periodo + ",Código empleado=" + empleado[i]
                            + ",Fecha inicio de pago [aaaammdd]=" + fechaIni[i] + ",Fecha final de pago [aaaammdd]=" + fechaFin[i]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the reader with its print panel; with an output path, the documents are first
        /// written there as PDF.
        /// </summary>
        public void showPnlImpresion()
        {
            lstDocumentos.Items.Clear();
            lstDocumentos.Items.AddRange(documentos.ToArray());
            pnlImpresion.Text = "Impresión: " + documentos.Count + " documento(s)";
            if (!string.IsNullOrEmpty(output))
            {
                ReportPdf.Write(output, rdlName, documentos);
                pnlImpresion.Text += ", PDF: " + output;
            }
            pnlImpresion.Visible = true;
            Show();
        }
    }
}
