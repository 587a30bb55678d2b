/*
 * Validates a withholding-receipt XML string against the root schema and the schema of each
 * complement element found on the object. Schemas go into the inherited settings only when their
 * namespace is absent, so one instance keeps them across calls. The set is then compiled and the
 * document read through, and the inherited handler records each violation in the inherited
 * response. Exceptions become a fixed error code and are logged.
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
    public class ValidateRetenciones : ValidatorDouments
    {

        public ValidateXMLResponse ValidaComprobante(Retenciones comprobante, string xml, string pathXSD)
        {

            try
            {
                // The handler and validation type must be set before the reader is created,
                // because the reader takes a copy of the settings at that point.
                settings.ValidationEventHandler += new ValidationEventHandler(configDocument_ValidationEventHandler);
                settings.ValidationType = ValidationType.Schema;

                // The root schema is added only for Version "1.0"; for any other version the root
                // namespace is not added here.
                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1") && comprobante.Version == "1.0")
                {
                    // pathXSD is joined by plain concatenation, not Path.Combine, so it must
                    // already end with a directory separator; for example "C:\xsd\" gives
                    // "C:\xsd\retencionpagov1.xsd".
                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1", pathXSD + @"retencionpagov1.xsd");
                }

                // Complemento or its Any list may be null; either case skips all complement
                // schemas.
                if (comprobante.Complemento != null && comprobante.Complemento.Any != null)
                    foreach (XmlElement element in comprobante.Complemento.Any)
                    {
                        // Matching uses the qualified name lowercased, so the prefix counts:
                        // "tfd:TimbreFiscalDigital" matches, but the same element under another
                        // prefix, or any unlisted complement, hits no case and adds no schema.
                        switch (element.Name.ToLower())
                        {
                            case "tfd:timbrefiscaldigital":
                                // Checking first keeps each namespace to one entry even when a
                                // complement repeats or the instance is reused; every case below
                                // follows the same pattern.
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/TimbreFiscalDigital"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/TimbreFiscalDigital", pathXSD + @"TimbreFiscalDigital.xsd");
                                break;
                            case "enajenaciondeacciones:enajenaciondeacciones":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/enajenaciondeacciones"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/enajenaciondeacciones", pathXSD + @"enajenaciondeacciones.xsd");
                                break;
                            case "dividendos:dividendos":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/dividendos"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/dividendos", pathXSD + @"dividendos.xsd");
                                break;
                            case "intereses:intereses":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/intereses"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/intereses", pathXSD + @"intereses.xsd");
                                break;
                            case "arrendamientoenfideicomiso:arrendamientoenfideicomiso":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/arrendamientoenfideicomiso"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/arrendamientoenfideicomiso", pathXSD + @"arrendamientoenfideicomiso.xsd");
                                break;
                            case "pagosaextranjeros:pagosaextranjeros":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/pagosaextranjeros"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/pagosaextranjeros", pathXSD + @"pagosaextranjeros.xsd");
                                break;
                            case "premios:premios":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/premios"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/premios", pathXSD + @"premios.xsd");
                                break;
                            case "fideicomisonoempresarial:fideicomisonoempresarial":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/fideicomisonoempresarial", pathXSD + @"fideicomisonoempresarial.xsd");
                                break;
                            case "planesderetiro:planesderetiro":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/planesderetiro"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/planesderetiro", pathXSD + @"planesderetiro.xsd");
                                break;
                            case "intereseshipotecarios:intereseshipotecarios":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/intereseshipotecarios"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/intereseshipotecarios", pathXSD + @"intereseshipotecarios.xsd");
                                break;
                            case "operacionesconderivados:operacionesconderivados":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/operacionesconderivados"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/operacionesconderivados", pathXSD + @"operacionesconderivados.xsd");
                                break;
                            case "sectorfinanciero:sectorfinanciero":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/esquemas/retencionpago/1/sectorfinanciero"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/esquemas/retencionpago/1/sectorfinanciero", pathXSD + @"sectorfinanciero.xsd");
                                break;
                        }
                    }

                // Compile joins the added schemas into one set before the reader uses them; a
                // failure here or in any Add lands in the catch.
                settings.Schemas.Compile();

                // Only the schemas added above apply, since the reader takes the settings as they
                // stand here.
                using (XmlReader XMLReader = XmlReader.Create(new StringReader(xml), settings))
                {
                    // Reading to the end drives validation; each error or warning raises the
                    // handler and reading continues, so several violations can be collected in one
                    // pass.
                    while (XMLReader.Read()) { }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from a missing schema file to malformed XML, adds the fixed code;
                // the raw XML and the message are logged under a title naming this method.
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + ex.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidaComprobanteRetenciones", null));
            }
            // The response is the inherited one, so it also holds entries from earlier calls on
            // this instance.
            return res;
        }

    }
}
