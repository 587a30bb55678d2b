namespace DSLCommon
{
    /// <summary>
    /// Metadatos de aplicacion de un documento: su estatus y los datos de su archivo (AdditionalDoctoDigital)
    /// </summary>
    public enum MetadataAppType
    {
        status,
        FileDocument
    }
}
