using System.Xml.Serialization;

namespace DSLCommon
{
    /// <summary>
    /// Metadato de aplicacion de un documento digital (elemento AdditionalDoctoDigital): los guids de sus acuses
    /// </summary>
    public class AdditionalDoctoDigital
    {
        [XmlAttribute]
        public string XmlAcknowledgmentGuid { get; set; }

        [XmlAttribute]
        public string PdfAcknowledgmentGuid { get; set; }
    }
}
