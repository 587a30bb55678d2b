using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ReportFromViewer;
using ReportingCloud.Reader;
using Xunit;

namespace BackEnd.Tests
{
    // WinForms: run under a display (xvfb-run -a dotnet test BackEnd.sln).
    public class ReportFromViewerTests : IDisposable
    {
        private const string Nomina1 = "Ejercicio=2024|Tipo Periodo=1|Periodo=3|Código empleado=E1|Fecha inicio de pago [aaaammdd]=20240101|Fecha final de pago [aaaammdd]=20240115";
        private const string Nomina2 = "Ejercicio=2024|Tipo Periodo=1|Periodo=3|Código empleado=E2|Fecha inicio de pago [aaaammdd]=20240116|Fecha final de pago [aaaammdd]=20240131";
        private readonly string _pdf = Path.Combine(Path.GetTempPath(), "reportfromviewer-" + Guid.NewGuid().ToString("N") + ".pdf");

        public void Dispose()
        {
            File.Delete(_pdf);
        }

        // The lines of the PDF that the reader wrote, after the report name.
        private string Documentos()
        {
            string pdf = File.ReadAllText(_pdf, Encoding.GetEncoding("ISO-8859-1"));
            return string.Join("|", Regex.Matches(pdf, @"\((.*)\) Tj").Cast<Match>().Skip(1).Select(m => m.Groups[1].Value.Trim()));
        }

        // Viewer_Exec blocks in Application.Run(reader): the reader is closed once the loop is idle.
        private static void CerrandoReader(Action accion)
        {
            EventHandler cerrar = (s, e) => { foreach (Form f in Application.OpenForms.OfType<Reader>().ToList()) f.Close(); };
            Application.Idle += cerrar;
            try
            {
                accion();
            }
            finally
            {
                Application.Idle -= cerrar;
            }
        }

        [Theory]
        [InlineData("GUIDDOCUMENTO=g1|g2", "Documento 1 de 2|GUIDDOCUMENTO=g1|Documento 2 de 2|GUIDDOCUMENTO=g2")]
        [InlineData("Documento Modelo=2~Serie del documento=A|B~Folio del documento=1|2",
            "Documento 1 de 2|Documento Modelo=2|Serie del documento=A|Folio del documento=1|Documento 2 de 2|Documento Modelo=2|Serie del documento=B|Folio del documento=2")]
        [InlineData("ejercicio=2024~tipoperiodo=1~periodo=3~empleado=E1|E2~fechainicial=20240101|20240116~fechafinal=20240115|20240131",
            "Documento 1 de 2|" + Nomina1 + "|Documento 2 de 2|" + Nomina2)]
        public void Main_ArgumentsOpenTheReaderForEachDocumentOfTheGroup(string args, string documentos)
        {
            CerrandoReader(() => typeof(BrowserWindow).Assembly.EntryPoint.Invoke(null,
                new object[] { new[] { "0", args, "r.rdl", "1", "1", "0", "0", "SUPERVISOR", "", "e1", _pdf, "s1", "1" } }));

            Assert.Equal(documentos, Documentos());
        }

        [Fact]
        public void ViewerExec_ArrayMergesTheDocumentsIntoOneBatch()
        {
            CerrandoReader(() => new BrowserWindow().Viewer_Exec(false, new[]
            {
                "ejercicio=2024,tipoperiodo=1,periodo=3,empleado=E1,fechainicial=20240101,fechafinal=20240115",
                "ejercicio=2024,tipoperiodo=1,periodo=3,empleado=E2,fechainicial=20240116,fechafinal=20240131"
            }, "r.rdl", "1", "1", "0", "0", "SUPERVISOR", "", "e1", _pdf, "s1", "1"));

            Assert.Equal("Documento 1 de 2|" + Nomina1 + "|Documento 2 de 2|" + Nomina2, Documentos());
        }

        [Theory]
        [InlineData("txtSerieDocumento=A|B;txtFolioDocumento=1|2",
            "Documento 1 de 2|Documento Modelo=2|Serie del documento=A|Folio del documento=1|Documento 2 de 2|Documento Modelo=2|Serie del documento=B|Folio del documento=2")]
        [InlineData("txtDocumentoModelo=;txtEjercicio=2024;txtTipoPeriodo=1;txtPeriodo=3;txtEmpleado=E1;txtFechaInicial=20240101;txtFechaFinal=20240115",
            "Documento 1 de 1|" + Nomina1)]
        public void ViewerClick_OpensTheReaderForTheFormsFields(string campos, string documentos)
        {
            using (var form = new BrowserWindow())
            {
                foreach (string campo in (campos + ";txtOut=" + _pdf).Split(';'))
                {
                    string[] nombreValor = campo.Split('=');
                    ((TextBox)typeof(BrowserWindow).GetField(nombreValor[0], BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text = nombreValor[1];
                }
                typeof(BrowserWindow).GetMethod("Viewer_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                foreach (Form f in Application.OpenForms.OfType<Reader>().ToList())
                {
                    f.Close();
                }
            }

            Assert.Equal(documentos, Documentos());
        }
    }
}
