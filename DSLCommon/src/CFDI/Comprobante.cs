using System.Xml.Serialization;

namespace DSLCommon.CFDI
{
    /// <summary>
    /// Comprobante CFDI 3.0 y 3.2 (http://www.sat.gob.mx/cfd/3): version, conceptos y complementos
    /// </summary>
    [XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
    [XmlRoot(Namespace = "http://www.sat.gob.mx/cfd/3")]
    public class Comprobante
    {
        [XmlAttribute]
        public string version { get; set; }

        [XmlArrayItem("Concepto")]
        public ComprobanteConcepto[] Conceptos { get; set; }

        public Complemento Complemento { get; set; }
    }
}
