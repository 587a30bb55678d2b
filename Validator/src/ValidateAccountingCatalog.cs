/*
 * Checks an account-catalog XML string against the XSD picked from the parsed object's Version. It
 * shares the inherited reader settings, result object and configDocument_ValidationEventHandler
 * with the other validators. Validation findings are recorded through that handler, while
 * exceptions such as a missing schema file or malformed XML add 12021 and log the XML with the
 * message.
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
    public class ValidateAccountingCatalog : ValidatorDouments
    {
        #region ValidaComprobante

        public ValidateXMLResponse ValidaComprobante(Catalogo_1_1 comprobante, string xml, string pathXSD)
        {
            string xsdCatalogAccounting = "";
            string TargetNameSpaceCatalogAccounting = "";
            if (comprobante.Version == "1.1")
            {
                xsdCatalogAccounting = "CatalogoCuentas_1_1.xsd";
                TargetNameSpaceCatalogAccounting = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/CatalogoCuentas";
            }
            else if (comprobante.Version == "1.3")
            {
                xsdCatalogAccounting = "CatalogoCuentas_1_3.xsd";
                TargetNameSpaceCatalogAccounting = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/CatalogoCuentas";
            }

            try
            {
                settings.ValidationEventHandler += configDocument_ValidationEventHandler;
                settings.ValidationType = ValidationType.Schema;

                // The namespace test keeps the shared schema set from receiving the same target
                // namespace again when the method is called more than once.
                if (!settings.Schemas.Contains(TargetNameSpaceCatalogAccounting))
                {
                    settings.Schemas.Add(TargetNameSpaceCatalogAccounting, Path.Combine(pathXSD, xsdCatalogAccounting));
                }

                settings.Schemas.Compile();

                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // The empty loop reads every node; schema validation happens as a side effect
                    // of reading, so stopping early would leave the rest of the document
                    // unchecked.
                    while (reader.Read()) { }
                }
            }
            catch (Exception e)
            {
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidateAccountingCatalog.ValidaComprobante"));
            }
            return res;
        }
        #endregion
    }
}
