namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Catalogo de cuentas 1.1
    /// </summary>
    public class Catalogo_1_1
    {
        public string Version { get; set; }
    }
}
