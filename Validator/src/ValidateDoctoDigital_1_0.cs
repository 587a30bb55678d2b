/*
 * Validates a digital-document XML string against XSD schemas chosen from the deserialized
 * DoctoDigital_1_0 object. The main schema is added only when Version is "1.0". Lowercased
 * qualified names of elements under TipoDoctoDigital select up to three extra XSDs. After
 * compiling, the xml is read through a validating XmlReader that reports to the inherited handler,
 * while any exception becomes error 12021 and a log entry titled ValidaDoctoDigital.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using DSLCommon;
using DSLCommon.CFDI;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Validator
{
    public class ValidateDoctoDigital_1_0 : Base.ValidatorDouments
    {
        public ValidateDoctoDigital_1_0() : base()
        {

        }

        public ValidateXMLResponse ValidaComprobante(DoctoDigital_1_0 comprobante, string xml, string pathXSD)
        {
            try
            {
                settings.ValidationEventHandler += new ValidationEventHandler(configDocument_ValidationEventHandler);
                settings.ValidationType = ValidationType.Schema;
                // Paths are built with Path.Combine, so pathXSD works with or without a trailing
                // separator. For any Version other than "1.0", no main schema is added here.
                if (!settings.Schemas.Contains("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1") && comprobante.Version == "1.0")
                    settings.Schemas.Add("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1", Path.Combine(pathXSD, "DoctoDigital_1_0.xsd"));

                if (comprobante.TipoDoctoDigital != null && comprobante.TipoDoctoDigital.Any != null)
                {
                    foreach (XmlElement elementNodo in comprobante.TipoDoctoDigital.Any)
                    {
                        // Matching depends on the prefix: "dpiva:DPIVA" becomes "dpiva:dpiva" and
                        // loads DPIVA_1_0.xsd, while another prefix loads nothing.
                        switch (elementNodo.Name.ToLower())
                        {
                            case "dpiva:dpiva":
                                if (!settings.Schemas.Contains("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/TipoDPIVA/1"))
                                    settings.Schemas.Add("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/TipoDPIVA/1", Path.Combine(pathXSD, "DPIVA_1_0.xsd"));
                                break;
                            case "sellod:sellodigital":
                                if (!settings.Schemas.Contains("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1/SelloDigital"))
                                    settings.Schemas.Add("http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1/SelloDigital", Path.Combine(pathXSD, "SelloDigital_1_0.xsd"));
                                break;
                            case "catalogocuentas:catalogo":
                                if (!settings.Schemas.Contains("www.sat.gob.mx/esquemas/ContabilidadE/1_1/CatalogoCuentas"))
                                    settings.Schemas.Add("www.sat.gob.mx/esquemas/ContabilidadE/1_1/CatalogoCuentas", Path.Combine(pathXSD, "CatalogoCuentas_1_1.xsd"));
                                break;
                        }
                    }
                }
                // All schemas are compiled together, and the empty read loop exists only to drive
                // validation; failures at Add, Compile or Read fall into the catch.
                settings.Schemas.Compile();
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                { while (reader.Read()) { } }
            }
            catch (Exception e)
            {
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "ValidaDoctoDigital", null));
            }
            return res;
        }
    }
}
