namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Polizas del periodo 1.1 o 1.3
    /// </summary>
    public class PolizasSACI_1_3
    {
        public string Version { get; set; }
    }
}
