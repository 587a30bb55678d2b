/*
 * Validates a CFDI XML string against XSD schemas chosen from the already-deserialized
 * Comprobante. The version picks the main schema. Qualified element names under Complemento, and
 * under each concept's ComplementoConcepto, decide which complement XSDs join the inherited
 * settings: some load only for version "3.2", and ine is chosen by its own Version attribute.
 * After the set is compiled, the xml is read end to end through a validating XmlReader, so schema
 * problems reach the inherited event handler. Any exception instead becomes error code 12021 plus
 * a log entry, and the inherited res is returned either way.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using DSLCommon.CFDI;
using DSLCommon;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Validator
{
    public class ValidateCFDI : Base.ValidatorDouments
    {
        public ValidateCFDI() : base()
        {            
        }

        /// <summary>
        /// pathXSD is joined by plain concatenation, so it needs a trailing separator: "C:\xsd\"
        /// plus "cfdv32.xsd" gives "C:\xsd\cfdv32.xsd", but "C:\xsd" gives "C:\xsdcfdv32.xsd",
        /// whose Add fails and ends in 12021. comprobante must be the deserialized form of xml,
        /// since only its nodes decide which schemas load before xml itself is read.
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
                // settings. Version "3.0" picks cfdv3.xsd, and any other value, "3.2" or even
                // null, picks cfdv32.xsd.
                if (!settings.Schemas.Contains("http://www.sat.gob.mx/cfd/3"))
                {
                    if (comprobante.version == "3.0")
                        settings.Schemas.Add("http://www.sat.gob.mx/cfd/3", pathXSD + "cfdv3.xsd");
                    else
                        settings.Schemas.Add("http://www.sat.gob.mx/cfd/3", pathXSD + "cfdv32.xsd");
                }

                // Complemento and its Any array are both optional; if either is null, no
                // complement schema is added and the scan moves on to the concepts.
                if (comprobante.Complemento != null && comprobante.Complemento.Any != null)
                {
                    foreach (XmlElement elementNodo in comprobante.Complemento.Any)
                    {
                        // The prefixed name is lowercased, so case is ignored but the prefix
                        // decides the match. For example, "nomina12:Nomina" becomes
                        // "nomina12:nomina" and loads nomina12.xsd, "nomina:Nomina" loads
                        // nomina11.xsd, and the same element under any other prefix matches no
                        // case and adds no schema. Names with no case are skipped without error.
                        string name = elementNodo.Name.ToLower();
                        switch (name)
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
                            // Only the ecc11 prefix is recognised here, registered under the
                            // EstadoDeCuentaCombustible namespace with ecc11.xsd; the ecc prefix
                            // that ValidateCFD handles matches no case in this switch.
                            case "ecc11:estadodecuentacombustible":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/EstadoDeCuentaCombustible"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/EstadoDeCuentaCombustible", pathXSD + "ecc11.xsd");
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
                                
                                // Version "3.0" loads donat.xsd and any other version loads
                                // donat11.xsd; both branches share one namespace, so whichever
                                // file is added first stays.
                                if (comprobante.version == "3.0")
                                {
                                    if (!settings.Schemas.Contains("http://www.sat.gob.mx/donat"))
                                        settings.Schemas.Add("http://www.sat.gob.mx/donat", pathXSD + "donat.xsd");
                                } else {
                                    if (!settings.Schemas.Contains("http://www.sat.gob.mx/donat"))
                                        settings.Schemas.Add("http://www.sat.gob.mx/donat", pathXSD + "donat11.xsd");
                                }
                                break;
                            case "leyendasfisc:leyendasfiscales":
                                // This complement and the next two load their XSD only when the
                                // version is exactly "3.2"; under any other version these cases
                                // add nothing.
                                if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/leyendasFiscales"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/leyendasFiscales", pathXSD + "leyendasFisc.xsd");
                                break;
                            case "pfic:pfintegrantecoordinado":
                                if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/pfic"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/pfic", pathXSD + "pfic.xsd");
                                break;
                            case "tpe:turistapasajeroextranjero":
                                if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/TuristaPasajeroExtranjero"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/TuristaPasajeroExtranjero", pathXSD + "TuristaPasajeroExtranjero.xsd");
                                break;
                            // nomina and nomina12 use separate namespaces and files, so a document
                            // carrying both elements gets both schemas.
                            case "nomina:nomina":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/nomina"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/nomina", pathXSD + "nomina11.xsd");
                                break;
                            case "nomina12:nomina":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/nomina12"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/nomina12", pathXSD + "nomina12.xsd");
                                break;
                            case "aerolineas:aerolineas":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/aerolineas"))
                                    settings.Schemas.Add("http://www.sat.gob.mx/aerolineas", pathXSD + "aerolineas.xsd");
                                break;
                            // From here through vehiculousado, each complement loads its XSD for
                            // any version, guarded only by its namespace not being present yet.
                            case "consumodecombustibles:consumodecombustibles":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/consumodecombustibles"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/consumodecombustibles", pathXSD + "consumodecombustibles.xsd");
                                }
                                break;
                            case "valesdedespensa:valesdedespensa":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/valesdedespensa"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/valesdedespensa", pathXSD + "valesdedespensa.xsd");
                                }
                                break;
                            case "notariospublicos:notariospublicos":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/notariospublicos"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/notariospublicos", pathXSD + "notariospublicos.xsd");
                                }
                                break;
                            case "servicioparcial:parcialesconstruccion":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/servicioparcialconstruccion"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/servicioparcialconstruccion", pathXSD + "servicioparcialconstruccion.xsd");
                                }
                                break;
                            case "pagoenespecie:pagoenespecie":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/pagoenespecie"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/pagoenespecie", pathXSD + "pagoenespecie.xsd");
                                }
                                break;
                            case "decreto:renovacionysustitucionvehiculos":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/renovacionysustitucionvehiculos"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/renovacionysustitucionvehiculos", pathXSD + "renovacionysustitucionvehiculos.xsd");
                                }
                                break;
                            case "spei:complemento_spei":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/spei"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/spei", pathXSD + "spei.xsd");
                                }
                                break;
                            case "vehiculousado:vehiculousado":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/vehiculousado"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/vehiculousado", pathXSD + "vehiculousado.xsd");
                                }
                                break;
                            case "ine:ine":
                                // GetAttribute returns an empty string when Version is absent, so
                                // only exactly "1.0" selects ine10.xsd; "1.1", "" or any other
                                // value selects INE11.xsd. The attribute matters only while the
                                // ine namespace is still missing; later ine elements reuse the
                                // schema already added.
                                string VersionIn = elementNodo.GetAttribute("Version");
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/ine"))
                                {
                                    if (VersionIn == "1.0")
                                    {
                                        settings.Schemas.Add("http://www.sat.gob.mx/ine", pathXSD + "ine10.xsd");
                                    }
                                    else
                                    {
                                        settings.Schemas.Add("http://www.sat.gob.mx/ine", pathXSD + "INE11.xsd");
                                    }
                                }
                                break;
                            // cce and cce11 map to different namespaces and files,
                            // ComercioExterior10.xsd and ComercioExterior11.xsd, so the prefix
                            // alone selects which one loads.
                            case "cce:comercioexterior":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/ComercioExterior"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/ComercioExterior", pathXSD + "ComercioExterior10.xsd");
                                }
                                break;
                            case "cce11:comercioexterior":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/ComercioExterior11"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/ComercioExterior11", pathXSD + "ComercioExterior11.xsd");
                                }
                                break;
                            // The pago10 prefix maps to the Pagos namespace and Pagos10.xsd.
                            case "pago10:pagos":
                                if (!settings.Schemas.Contains("http://www.sat.gob.mx/Pagos"))
                                {
                                    settings.Schemas.Add("http://www.sat.gob.mx/Pagos", pathXSD + "Pagos10.xsd");
                                }
                                break;
                        }
                    }
                }


                // Concept-level complements are scanned next; a null or empty Conceptos array
                // skips this, and so does a concept with no ComplementoConcepto or Any.
                if (comprobante.Conceptos != null && comprobante.Conceptos.Length > 0)
                {
                    foreach (ComprobanteConcepto concepto in comprobante.Conceptos)
                    {
                        if (concepto.ComplementoConcepto != null && concepto.ComplementoConcepto.Any != null)
                        {
                            foreach (XmlElement elementNodo in concepto.ComplementoConcepto.Any)
                            {
                                // Uses the same lowercased, prefix-sensitive matching as the
                                // document-level switch.
                                string name = elementNodo.Name.ToLower();
                                switch (name)
                                {
                                    case "iedu:insteducativas":
                                        if (!settings.Schemas.Contains("http://www.sat.gob.mx/iedu"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/iedu", pathXSD + "iedu.xsd");
                                        break;
                                    case "terceros:porcuentadeterceros":
                                        // terceros, ventavehiculos and aieps load only for version
                                        // "3.2", while iedu loads for any version. ventavehiculos
                                        // uses ventavehiculos11.xsd here, where ValidateCFD uses
                                        // ventavehiculos.xsd.
                                        if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/terceros"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/terceros", pathXSD + "terceros11.xsd");
                                        break;
                                    case "ventavehiculos:ventavehiculos":
                                        if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/ventavehiculos"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/ventavehiculos", pathXSD + "ventavehiculos11.xsd");
                                        break;
                                    case "aieps:acreditamientoieps":
                                        if (comprobante.version == "3.2" && !settings.Schemas.Contains("http://www.sat.gob.mx/acreditamiento"))
                                            settings.Schemas.Add("http://www.sat.gob.mx/acreditamiento", pathXSD + "AcreditamientoIEPS10.xsd");
                                        break;
                                }
                            }
                        }
                    }
                }
                // Every Add happens before Compile, so the set is compiled as one unit before
                // reading. An XSD that fails to load or compile throws at Add or here and is
                // caught below.
                settings.Schemas.Compile();
                // The empty loop reads every node only to drive validation; nothing is kept, and
                // the using block disposes the reader even when an exception is thrown mid-read.
                using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
                { while (reader.Read()) { } }
            }
            catch (Exception e)
            {
                // Any exception, whether from a missing XSD, a compile failure or malformed xml,
                // is recorded as error 12021 rather than passed to the caller. The full xml and
                // message are logged under category ExceptionHandling with title
                // ValidaComprobanteCFDI.
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "ValidaComprobanteCFDI", null));
            }
            // res is returned whether or not the catch ran.
            return res;
        }
    }
}
