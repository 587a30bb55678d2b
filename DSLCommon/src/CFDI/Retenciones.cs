using System.Xml.Serialization;

namespace DSLCommon.CFDI
{
    /// <summary>
    /// Comprobante de retenciones e informacion de pagos 1.0, con sus complementos
    /// </summary>
    [XmlType(Namespace = "http://www.sat.gob.mx/esquemas/retencionpago/1")]
    [XmlRoot(Namespace = "http://www.sat.gob.mx/esquemas/retencionpago/1")]
    public class Retenciones
    {
        [XmlAttribute]
        public string Version { get; set; }

        public Complemento Complemento { get; set; }
    }
}
