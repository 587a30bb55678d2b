using System.Xml.Serialization;

namespace DSLCommon.CFDI
{
    /// <summary>
    /// Documento digital 1.0, con los elementos de su tipo de documento (DPIVA, sello digital, catalogo de cuentas)
    /// </summary>
    [XmlType(Namespace = "http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1")]
    [XmlRoot("DoctoDigital", Namespace = "http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1")]
    public class DoctoDigital_1_0
    {
        [XmlAttribute]
        public string Version { get; set; }

        public Complemento TipoDoctoDigital { get; set; }
    }
}
