using System.Xml.Serialization;

namespace DSLCommon.CFDI
{
    /// <summary>
    /// Concepto de un comprobante, con sus complementos de concepto
    /// </summary>
    [XmlType(Namespace = "http://www.sat.gob.mx/cfd/3")]
    public class ComprobanteConcepto
    {
        public Complemento ComplementoConcepto { get; set; }
    }
}
