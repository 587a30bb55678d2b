/*
 * Runs the AuxiliarFolios schema check for a RepAuxFolSACI_1_3 object, with Version "1.2" or "1.3"
 * choosing the XSD and namespace. The schema is added once to the inherited settings and compiled,
 * then the XML string is read to the end. Schema findings are recorded through
 * configDocument_ValidationEventHandler, while exceptions add 12021 and are logged.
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
    public class ValidateAuxiliarFolios_1_3 : ValidatorDouments
    {
        #region ValidaComprobante

        public ValidateXMLResponse ValidaComprobante(RepAuxFolSACI_1_3 comprobante, string xml, string pathXSD)
        {
            string xsdAuxiliarFolios = "";
            string TargetNameSpaceAuxiliarFolios = "";
            if (comprobante.Version == "1.2")
            {
                xsdAuxiliarFolios = "AuxiliarFolios_1_2.xsd";
                TargetNameSpaceAuxiliarFolios = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/AuxiliarFolios";
            }
            else if (comprobante.Version == "1.3")
            {
                xsdAuxiliarFolios = "AuxiliarFolios_1_3.xsd";
                TargetNameSpaceAuxiliarFolios = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/AuxiliarFolios";
            }

            try
            {
                // The handler must be attached before the reader is created; otherwise schema
                // errors would be thrown as exceptions and end in the single code 12021.
                settings.ValidationEventHandler += configDocument_ValidationEventHandler;
                settings.ValidationType = ValidationType.Schema;

                if (!settings.Schemas.Contains(TargetNameSpaceAuxiliarFolios))
                {
                    settings.Schemas.Add(TargetNameSpaceAuxiliarFolios, Path.Combine(pathXSD, xsdAuxiliarFolios));
                }

                settings.Schemas.Compile();

                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // Each Read validates the next node, so the empty loop is what checks the
                    // whole document.
                    while (reader.Read()) { }
                }
            }
            catch (Exception e)
            {
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidateAuxiliarFolios.ValidaComprobante"));
            }
            return res;
        }
        #endregion
    }
}
