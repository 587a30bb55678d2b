using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace SaciReferences.ReportingServices
{
    /// <summary>
    /// Proxy SOAP (ASMX) del servicio de reportes: genera el PDF de un reporte en la ruta de salida
    /// </summary>
    [WebServiceBinding(Name = "ReportingServicesSoap", Namespace = "http://tempuri.org/")]
    public class ReportingServices : SoapHttpClientProtocol
    {
        public ReportingServices()
        {
            Url = "http://localhost:8733/saci/reporting";
        }

        [SoapDocumentMethod("http://tempuri.org/GetDocumentPDF", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/",
            Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void GetDocumentPDF(bool mono, bool valueZero, string args, string rdlName, string mode, string prev, string copia, string cancel,
            string user, string psw, string empresa, string output, string session)
        {
            Invoke("GetDocumentPDF", new object[] { mono, valueZero, args, rdlName, mode, prev, copia, cancel, user, psw, empresa, output, session });
        }
    }
}
