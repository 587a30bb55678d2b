using System.ServiceModel;

namespace Reporting
{
    /// <summary>
    /// Servicio de reportes (SOAP 1.1, el que llama el proxy ASMX SaciReferences.ReportingServices.ReportingServices):
    /// genera el PDF de un reporte con el lector de reportes
    /// </summary>
    [ServiceContract(Namespace = "http://tempuri.org/")]
    [XmlSerializerFormat]
    public interface IReportingServices
    {
        /// <summary>
        /// Los argumentos del lector de reportes: args, las variables del documento ("llave=valor,llave=valor"); output,
        /// la ruta del PDF que se escribe
        /// </summary>
        [OperationContract(Action = "http://tempuri.org/GetDocumentPDF")]
        void GetDocumentPDF(bool mono, bool valueZero, string args, string rdlName, string mode, string prev, string copia, string cancel,
            string user, string psw, string empresa, string output, string session);
    }
}
