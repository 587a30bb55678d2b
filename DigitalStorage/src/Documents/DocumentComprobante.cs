using System;
using System.Xml;
using DSLCommon;

namespace DigitalStorage.Documents
{
    /// <summary>
    /// Un comprobante guardado de una empresa
    /// </summary>
    public class DocumentComprobante
    {
        private readonly string _comprobante;

        /// <summary>
        /// El comprobante de la empresa con su texto (el cuerpo guardado)
        /// </summary>
        public DocumentComprobante(string guidDSL, Guid guidDocument, string comprobante)
        {
            _comprobante = comprobante;
        }

        /// <summary>
        /// La version del comprobante (atributo Version, o version antes de CFDI 3.3)
        /// </summary>
        public string getComprobantVersion()
        {
            XmlElement root = Serializer.GetXMLElement(_comprobante);
            return root.HasAttribute("Version") ? root.GetAttribute("Version") : root.GetAttribute("version");
        }
    }
}
