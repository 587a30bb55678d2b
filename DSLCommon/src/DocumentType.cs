namespace DSLCommon
{
    /// <summary>
    /// Tipo de archivo de un documento; en minusculas es su extension
    /// </summary>
    public enum DocumentType
    {
        PDF,
        Xml,
        Zip
    }
}
