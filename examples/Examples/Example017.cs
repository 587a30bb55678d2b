using System;
using System.IO;
using System.Xml.Linq;
using DSLCommon;
using DSLCommon.CFDI;
using Validator;

namespace Examples
{
    /// <summary>
    /// 017: "xml &lt;kind&gt; &lt;file.xml&gt; &lt;xsd folder&gt;" validates a document against the XSDs of its kind (cfdi, cfd,
    /// retenciones, doctodigital, polizas, catalogo, balanza, auxiliarctas, auxiliarfolios); "schema &lt;file.xml&gt;"
    /// against the XSDs its xsi:schemaLocation names, from PathXSD; "cer &lt;file.cer&gt; &lt;CA folder&gt; [&lt;rfc&gt; &lt;file.key&gt;
    /// &lt;password&gt; &lt;out.pfx&gt;]" validates a certificate and, with its key, writes its PFX; "metadata &lt;file.xml&gt;"
    /// checks a document's metadata hash. PathXSD and FielStamping come through the configuration service.
    /// </summary>
    public static class Example017
    {
        public static void Run(string[] args)
        {
            BLBaseClass result;
            switch (args[0])
            {
                case "xml":
                    result = ValidateXml(args[1], File.ReadAllText(args[2]), args[3].TrimEnd('/', '\\') + Path.DirectorySeparatorChar);
                    break;
                case "schema":
                    result = new ValidateComprobanteSchema().ValidaComprobante(File.ReadAllText(args[1]));
                    break;
                case "cer":
                    ValidateCerResponse cer = args.Length > 3
                        ? new ValidateCertificate().ValidateDocument(File.ReadAllBytes(args[1]), args[3], File.ReadAllBytes(args[4]), args[5], args[2])
                        : new ValidateCertificate().ValidateDocument(File.ReadAllBytes(args[1]), args[2]);
                    if (cer.PFX != null)
                    {
                        File.WriteAllBytes(args[6], cer.PFX);
                        Console.WriteLine("PFX: " + args[6]);
                    }
                    result = cer;
                    break;
                default:
                    result = new ValidateMetadata().ValidateMetadataDocument(Serializer.DeserializeObject<Metadata>(File.ReadAllText(args[1])));
                    break;
            }
            foreach (string error in result.Errors)
            {
                Console.WriteLine("error: " + Describe(error));
            }
            foreach (string warning in result.Warnings)
            {
                Console.WriteLine("warning: " + Describe(warning));
            }
            Console.WriteLine(result.Errors.Count == 0 ? "valid" : "not valid");
        }

        // a code of the error catalogue with its message; a schema message as it is
        private static string Describe(string code)
        {
            string message = DSLErrorHandler.DSLErrorConvert(code).SaciMessage;
            return message == code ? code : code + " " + message;
        }

        private static ValidateXMLResponse ValidateXml(string kind, string xml, string pathXSD)
        {
            string version = (string)XDocument.Parse(xml).Root.Attribute("Version");
            switch (kind)
            {
                case "cfdi": return new ValidateCFDI().ValidaComprobante(Serializer.DeserializeObject<Comprobante>(xml), xml, pathXSD);
                case "cfd": return new ValidateCFD().ValidaComprobante(Serializer.DeserializeObject<DSLCommon.CFD.Comprobante>(xml), xml, pathXSD);
                case "retenciones": return new ValidateRetenciones().ValidaComprobante(Serializer.DeserializeObject<Retenciones>(xml), xml, pathXSD);
                case "doctodigital": return new ValidateDoctoDigital_1_0().ValidaComprobante(Serializer.DeserializeObject<DoctoDigital_1_0>(xml), xml, pathXSD);
                case "polizas": return new ValidateAccounting_1_3().ValidaComprobante(new PolizasSACI_1_3 { Version = version }, xml, pathXSD);
                case "catalogo": return new ValidateAccountingCatalog_1_3().ValidaComprobante(new CatalogoSACI_1_3 { Version = version }, xml, pathXSD);
                case "balanza": return new ValidateBriefAccounting_1_3().ValidaComprobante(new BalanzaSACI_1_3 { Version = version }, xml, pathXSD);
                case "auxiliarctas": return new ValidateAuxiliarCtas_1_3().ValidaComprobante(new AuxiliarCtasSACI_1_3 { Version = version }, xml, pathXSD);
                default: return new ValidateAuxiliarFolios_1_3().ValidaComprobante(new RepAuxFolSACI_1_3 { Version = version }, xml, pathXSD);
            }
        }
    }
}
