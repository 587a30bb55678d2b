namespace DSLCommon
{
    /// <summary>
    /// Tipo de comprobante fiscal, como lo guarda TemplateInfo.TipoDocumento
    /// </summary>
    public static class DocumentTypeCFD
    {
        public const int Ingreso = 0;
    }
}
