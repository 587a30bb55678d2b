using System.Xml;

namespace DSLCommon
{
    /// <summary>
    /// Documento del almacen: su tipo de archivo y su cuerpo (el XML, o un string con el contenido en base 64)
    /// </summary>
    public class Document
    {
        public DocumentType Type { get; set; }

        public XmlElement Body { get; set; }
    }
}
