using System.Xml;
using System.Xml.Serialization;

namespace DSLCommon.CFDI
{
    /// <summary>
    /// Nodo de complementos: los elementos de cada complemento, de cualquier espacio de nombres
    /// </summary>
    public class Complemento
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
