namespace DSLCommon
{
    /// <summary>
    /// Tipo de comprobante fiscal
    /// </summary>
    public enum DocumentTypeCFD
    {
        Ingreso,
        Egreso,
        Traslado
    }
}
