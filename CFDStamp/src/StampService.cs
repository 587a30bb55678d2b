using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using DSLCommon;
using SaciReferences.ConfigurationServices;

namespace CFDStamp
{
    /// <summary>
    /// Datos fiscales de un comprobante guardado en el almacen de la empresa de una sesion
    /// </summary>
    public class StampService
    {
        /// <summary>
        /// La cadena original del comprobante: su cuerpo transformado por la XSLT de su version, la llave
        /// XSLT&lt;MetadataType&gt; (XSLTRootV3) del componente DigitalStorage (ruta junto al ejecutable o absoluta)
        /// </summary>
        public string GetOriginalString(string guidSession, string guidDocument, MetadataType version)
        {
            string xslt = (string)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "XSLT" + version);
            var transform = new XslCompiledTransform();
            transform.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xslt));
            var document = new XmlDocument();
            document.LoadXml(GetComprobante(guidSession, guidDocument).OuterXml);
            using (var writer = new StringWriter())
            {
                transform.Transform(document, null, writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// El sello del comprobante (Sello; sello antes de CFDI 3.3)
        /// </summary>
        public string GetSello(string guidSession, string guidDocument)
        {
            XmlElement comprobante = GetComprobante(guidSession, guidDocument);
            return comprobante.HasAttribute("Sello") ? comprobante.GetAttribute("Sello") : comprobante.GetAttribute("sello");
        }

        internal static XmlElement GetComprobante(string guidSession, string guidDocument)
        {
            Metadata metadata = new DigitalStorage.DigitalStorage().GetMetadata(guidSession, guidDocument);
            if (metadata == null)
            {
                throw new ExceptionDSL(DSLErrorHandler.DSLErrorConvert("12102").SaciMessage, "12102");
            }
            return metadata.Document.Body;
        }
    }
}
