namespace DSLCommon
{
    /// <summary>
    /// Metadatos de un documento del almacen: el documento, sus metadatos de aplicacion y el hash de su cuerpo
    /// </summary>
    public class Metadata
    {
        public Document Document { get; set; }

        public MetadataMetadataApp MetadataApp { get; set; }

        public MetadataType Type { get; set; }

        public string GuidDocument { get; set; }

        public string Hash { get; set; }
    }
}
