/*
 * Kind of a loaded XML document, read from its root element by XmlDocument.GetXmlData. It is
 * also stored with every kept field choice in attributes.cfg.
 */
namespace ADD.DocsViewer.ViewerManager
{
    public class SchemaType
    {
        public string TipoDocumento { get; set; }
        public string Version { get; set; }
        public string TipoComprobante { get; set; }
        public string Schema { get; set; }
    }
}
