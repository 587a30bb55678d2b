using System.Xml.Serialization;

namespace DSLCommon.CFD
{
    /// <summary>
    /// Concepto de un comprobante, con sus complementos de concepto
    /// </summary>
    [XmlType(Namespace = "http://www.sat.gob.mx/cfd/2")]
    public class ComprobanteConcepto
    {
        public Complemento ComplementoConcepto { get; set; }
    }
}
