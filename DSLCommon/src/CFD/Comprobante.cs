using System.Xml.Serialization;

namespace DSLCommon.CFD
{
    /// <summary>
    /// Comprobante CFD 2.0 y 2.2 (http://www.sat.gob.mx/cfd/2): version, conceptos y complementos
    /// </summary>
    [XmlType(Namespace = "http://www.sat.gob.mx/cfd/2")]
    [XmlRoot(Namespace = "http://www.sat.gob.mx/cfd/2")]
    public class Comprobante
    {
        [XmlAttribute]
        public string version { get; set; }

        [XmlArrayItem("Concepto")]
        public ComprobanteConcepto[] Conceptos { get; set; }

        public Complemento Complemento { get; set; }
    }
}
