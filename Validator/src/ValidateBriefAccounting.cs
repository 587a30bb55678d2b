/*
 * Validates a balance XML string for a Balanza_1_1 object against BalanzaComprobacion 1.1 or 1.3,
 * chosen by Version. It follows the shared pattern of adding the schema once to the inherited
 * settings, compiling, and reading the string to the end. Findings go through
 * configDocument_ValidationEventHandler into the inherited result; exceptions add 12021 and are
 * logged.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using DSLCommon;
using DSLCommon.CFDI;
using Validator.Base;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;

namespace Validator
{
    public class ValidateBriefAccounting : ValidatorDouments
    {
        #region ValidaComprobante

        public ValidateXMLResponse ValidaComprobante(Balanza_1_1 comprobante, string xml, string pathXSD)
        {
            string xsdBriefAccounting = "";
            string TargetNameSpaceBriefAccounting = "";


            // Only "1.1" and "1.3" are mapped; any other version leaves the file name and
            // namespace empty.
            if (comprobante.Version == "1.1")
            {
                xsdBriefAccounting = "BalanzaComprobacion_1_1.xsd";
                TargetNameSpaceBriefAccounting = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/BalanzaComprobacion";
            }
            else if (comprobante.Version == "1.3")
            {
                xsdBriefAccounting = "BalanzaComprobacion_1_3.xsd";
                TargetNameSpaceBriefAccounting = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/BalanzaComprobacion";
            }

            try
            {
                settings.ValidationEventHandler += configDocument_ValidationEventHandler;
                settings.ValidationType = ValidationType.Schema;

                if (!settings.Schemas.Contains(TargetNameSpaceBriefAccounting))
                {
                    settings.Schemas.Add(TargetNameSpaceBriefAccounting, Path.Combine(pathXSD, xsdBriefAccounting));
                }

                // Compilation resolves the set before reading starts; an invalid or unreadable
                // schema throws here and the document is not read.
                settings.Schemas.Compile();

                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    while (reader.Read()) { }
                }
            }
            catch (Exception e)
            {
                // Findings recorded before the exception stay in the result, and 12021 is appended
                // after them.
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidaComprobanteBriefAccounting"));
            }
            return res;
        }
        #endregion
    }
}
