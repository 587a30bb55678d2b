namespace DSLCommon
{
    /// <summary>
    /// Tipo de documento de unos metadatos
    /// </summary>
    public enum MetadataType
    {
        AttachedFile,
        Imagen,
        Base,
        RootV2,
        RootV3
    }
}
