/*
 * Validates an account-ledger XML string against AuxiliarCtas 1.1 or 1.3, chosen by the
 * AuxiliarCtas object's Version. The schema is registered once in the inherited settings,
 * compiled, and then the string is read to the end. Schema findings go through
 * configDocument_ValidationEventHandler into the inherited result, and exceptions add 12021 and
 * log the XML.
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
    public class ValidateAuxiliarCtas : ValidatorDouments
    {
        #region ValidaComprobante

        public ValidateXMLResponse ValidaComprobante(AuxiliarCtas comprobante, string xml, string pathXSD)
        {
            string xsdAuxiliarCtas = "";
            string TargetNameSpaceAuxiliarCtas = "";
            // Example: "1.1" with pathXSD "xsd" loads "xsd\AuxiliarCtas_1_1.xsd"; versions other
            // than "1.1" and "1.3" leave both strings empty.
            if (comprobante.Version == "1.1")
            {
                xsdAuxiliarCtas = "AuxiliarCtas_1_1.xsd";
                TargetNameSpaceAuxiliarCtas = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/AuxiliarCtas";
            }
            else if (comprobante.Version == "1.3")
            {
                xsdAuxiliarCtas = "AuxiliarCtas_1_3.xsd";
                TargetNameSpaceAuxiliarCtas = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/AuxiliarCtas";
            }

            try
            {
                // With a handler attached, XmlReaderSettings reports schema errors to it instead
                // of throwing, so the read loop continues and collects every finding.
                settings.ValidationEventHandler += configDocument_ValidationEventHandler;
                settings.ValidationType = ValidationType.Schema;

                if (!settings.Schemas.Contains(TargetNameSpaceAuxiliarCtas))
                {
                    settings.Schemas.Add(TargetNameSpaceAuxiliarCtas, Path.Combine(pathXSD, xsdAuxiliarCtas));
                }

                settings.Schemas.Compile();

                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    while (reader.Read()) { }
                }
            }
            catch (Exception e)
            {
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidateAuxiliarCtas.ValidaComprobante"));
            }
            return res;
        }
        #endregion
    }
}
