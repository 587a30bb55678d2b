namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Balanza de comprobacion 1.1
    /// </summary>
    public class Balanza_1_1
    {
        public string Version { get; set; }
    }
}
