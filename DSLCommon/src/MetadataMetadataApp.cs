using System.Xml;
using System.Xml.Serialization;

namespace DSLCommon
{
    /// <summary>
    /// Metadatos de aplicacion de un documento (estatus, archivo del documento, ...)
    /// </summary>
    public class MetadataMetadataApp
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
