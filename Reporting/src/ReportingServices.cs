using System.Collections.Generic;
using ReportingCloud.Reader;

namespace Reporting
{
    public class ReportingServices : IReportingServices
    {
        /// <summary>
        /// Escribe en output el PDF del reporte con las variables del documento, sin ventana (el servicio no tiene pantalla)
        /// </summary>
        public void GetDocumentPDF(bool mono, bool valueZero, string args, string rdlName, string mode, string prev, string copia, string cancel,
            string user, string psw, string empresa, string output, string session)
        {
            ReportPdf.Write(output, rdlName, new List<string> { args });
        }
    }
}
