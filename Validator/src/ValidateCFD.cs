/*
 * Validates a CFD XML string against XSD schemas chosen from the already-deserialized Comprobante.
 * The Comprobante's version picks the main schema. Qualified element names under Complemento, and
 * under each concept's ComplementoConcepto, decide which complement XSDs are added to the
 * inherited settings. After the set is compiled, the xml is read end to end through a validating
 * XmlReader, so schema problems reach the inherited event handler. Any exception, such as a
 * missing XSD file or malformed xml, instead becomes error code 12021 plus a log entry, and the
 * inherited res is returned either way.
 */
using DSLCommon;
using DSLCommon.CFD;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Validator
{
    public class ValidateCFD : Base.ValidatorDouments
    {
        public ValidateCFD() : base()
        {

        }

        /// <summary>
        /// pathXSD is joined by plain concatenation, so it needs a trailing separator: "C:\xsd\"
        /// plus "cfdv22.xsd" gives "C:\xsd\cfdv22.xsd", but "C:\xsd" gives "C:\xsdcfdv22.xsd",
        /// whose Add fails and ends in 12021. comprobante must be the deserialized form of xml,
        /// since only its nodes decide which schemas load.
        /// </summary>
        public ValidateXMLResponse ValidaComprobante(Comprobante comprobante, string xml, string pathXSD)
        {
            try
            {
                // Attached before any reading so that schema errors are passed to this handler
                // rather than thrown by the reader.
                settings.ValidationEventHandler += new ValidationEventHandler(configDocument_ValidationEventHandler);
                settings.ValidationType = ValidationType.Schema;
                // The Contains guard means the first XSD registered for this namespace stays in
                // settings. Version "2.0" picks cfdv2.xsd, and any other value, "2.2" or even
                // null, picks cfdv22.xsd.
                if (!settings.Schemas.Contains("http://www.sat.gob.mx/cfd/2"))
                {
                    if (comprobante.version == "2.0")
                        settings.Schemas.Add("http://www.sat.gob.mx/cfd/2", pathXSD + "cfdv2.xsd");
                    else
                        settings.Schemas.Add("http://www.sat.gob.mx/cfd/2", pathXSD + "cfdv22.xsd");
                }
                // Complemento and its Any array are both optional; if either is null, no
                // complement schema is added and the scan moves on to the concepts.
                if (comprobante.Complemento != null && comprobante.Complemento.Any != null)
                {
                    foreach (XmlElement elementNodo in comprobante.Complemento.Any)
                    {
                        // The prefixed name is lowercased, so case is ignored but the prefix
                        // decides the match. For example, "tfd:TimbreFiscalDigital" becomes
                        // "tfd:timbrefiscaldigital" and loads TimbreFiscalDigital.xsd, while the
                        // same element under another prefix matches no case. Unmatched names are
                        // skipped without error.
                        switch (elementNodo.Name.ToLower())
                        {
                            case "detallista:detallista":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/detallista"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/detallista", pathXSD + "detallista.xsd");
                                break;
                            case "divisas:divisas":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/divisas"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/divisas", pathXSD + "Divisas.xsd");
                                break;
                            case "implocal:impuestoslocales":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/implocal"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/implocal", pathXSD + "implocal.xsd");
                                break;
                            case "ecc:estadodecuentacombustible":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/ecc"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/ecc", pathXSD + "ecc.xsd");
                                break;
                            case "ecb:estadodecuentabancario":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/ecb"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/ecb", pathXSD + "ecb.xsd");
                                break;
                            case "tfd:timbrefiscaldigital":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/TimbreFiscalDigital"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/TimbreFiscalDigital", pathXSD + "TimbreFiscalDigital.xsd");
                                break;
                            case "donat:donatarias":
                                // Version "2.0" loads donat.xsd and any other version loads
                                // donat11.xsd; both branches share one namespace, so whichever
                                // file is added first stays.
                                if (comprobante.version == "2.0")
                                {
                                    if (!settings.Schemas.Contains("http://www.sat.gob.mx/donat"))
                                        settings.Schemas.Add("http://www.sat.gob.mx/donat", pathXSD + "donat.xsd");
                                }
                                else
                                {
                                    if (!settings.Schemas.Contains("http://www.sat.gob.mx/donat"))
                                        settings.Schemas.Add("http://www.sat.gob.mx/donat", pathXSD + "donat11.xsd");
                                }
                                break;
                            case "leyendasfisc:leyendasfiscales":
                                // This complement and the next two load their XSD only when the
                                // version is exactly "2.2"; under any other version these cases
                                // add nothing.
                                if (comprobante.version == "2.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/leyendasFiscales"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/leyendasFiscales", pathXSD + "leyendasFisc.xsd");
                                break;
                            case "pfic:pfintegrantecoordinado":
                                if (comprobante.version == "2.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/pfic"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/pfic", pathXSD + "pfic.xsd");
                                break;
                            case "tpe:turistapasajeroextranjero":
                                if (comprobante.version == "2.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/TuristaPasajeroExtranjero"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/TuristaPasajeroExtranjero", pathXSD + "TuristaPasajeroExtranjero.xsd");
                                break;
                        }
                    }
                }

                // Concepts can carry their own complements; a null or empty Conceptos array skips
                // this scan, and so does a concept with no ComplementoConcepto or Any.
                if (comprobante.Conceptos != null && comprobante.Conceptos.Length > 0)
                {
                    foreach (ComprobanteConcepto concepto in comprobante.Conceptos)
                    {
                        if (concepto.ComplementoConcepto != null && concepto.ComplementoConcepto.Any != null)
                        {
                            foreach (XmlElement elementNodo in concepto.ComplementoConcepto.Any)
                            {
                                // Uses the same lowercased, prefix-sensitive matching; iedu loads
                                // for any version, while terceros and ventavehiculos load only for
                                // "2.2".
                                switch (elementNodo.Name.ToLower())
                                {
                                    case "iedu:insteducativas":
                                        if (!settings.Schemas.Contains("http://www.sat.gob.mx/iedu"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/iedu", pathXSD + "iedu.xsd");
                                        break;
                                    case "terceros:porcuentadeterceros":
                                        if (comprobante.version == "2.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/terceros"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/terceros", pathXSD + "terceros11.xsd");
                                        break;
                                    case "ventavehiculos:ventavehiculos":
                                        if (comprobante.version == "2.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/ventavehiculos"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/ventavehiculos", pathXSD + "ventavehiculos.xsd");
                                        break;
                                }
                            }
                        }
                    }
                }
                // Every Add happens before Compile, so the set is compiled as one unit before
                // reading. An XSD that fails to load or compile throws at Add or here and lands in
                // the catch.
                settings.Schemas.Compile();
                // The empty loop reads every node only to drive validation; nothing is kept, and
                // the using block disposes the reader even if an exception escapes mid-read.
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                { while (reader.Read()) { } }
            }
            catch (Exception e)
            {
                // Any exception is recorded as error 12021 rather than passed to the caller. The
                // full xml and message are logged under category ExceptionHandling with title
                // ValidaComprobanteCFD.
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "ValidaComprobanteCFD", null));
            }
            // res is returned whether or not the catch ran.
            return res;
        }
    }
}
