/*
 * Validates a trial-balance XML string: it picks the schema file and namespace by Version, adds
 * them to the inherited settings and reads the document through so violations reach the inherited
 * handler.
 */
using DSLCommon;
using DSLCommon.CFDI;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Validator.Base;

namespace Validator
{
    public class ValidateBriefAccounting_1_3 : ValidatorDouments
    {
        public ValidateXMLResponse ValidaComprobante(BalanzaSACI_1_3 comprobante, string xml, string pathXSD)
        {
            string filexsd = "", xsdns = "";
            // Only 1.1 and 1.3 are mapped; for any other version the file name and namespace stay
            // empty.
            if (comprobante.Version == "1.1")
            {
                filexsd = "BalanzaComprobacion_1_1.xsd";
                xsdns = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/BalanzaComprobacion";
            }
            else if (comprobante.Version == "1.3")
            {
                filexsd = "BalanzaComprobacion_1_3.xsd";
                xsdns = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/BalanzaComprobacion";
            }
            try
            {
                settings.ValidationEventHandler += new ValidationEventHandler(configDocument_ValidationEventHandler);
                settings.ValidationType = ValidationType.Schema;
                if (!settings.Schemas.Contains(xsdns))
                {
                    settings.Schemas.Add(xsdns, Path.Combine(pathXSD, filexsd));
                }
                settings.Schemas.Compile();

                using (XmlReader XMLReader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // Reading to the end is what drives validation; the loop body is empty because
                    // the events do the work.
                    while (XMLReader.Read()) { }
                }
            }
            catch (Exception ex)
            {
                // Failures such as a missing schema file or malformed XML become the fixed code,
                // and the XML with the message is logged.
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + ex.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidaComprobanteBriefAccounting", null));
            }
            return res;
        }
    }
}
