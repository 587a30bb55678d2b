namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Catalogo de cuentas 1.1 o 1.3
    /// </summary>
    public class CatalogoSACI_1_3
    {
        public string Version { get; set; }
    }
}
