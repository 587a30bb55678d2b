namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Polizas del periodo 1.1
    /// </summary>
    public class Polizas_1_1
    {
        public string Version { get; set; }
    }
}
