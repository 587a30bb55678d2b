namespace DSLCommon
{
    /// <summary>
    /// Tipo de documento de unos metadatos (Other: un acuse u otro documento que hace referencia a uno del almacen)
    /// </summary>
    public enum MetadataType
    {
        AttachedFile,
        Imagen,
        Base,
        RootV2,
        RootV3,
        Other
    }
}
