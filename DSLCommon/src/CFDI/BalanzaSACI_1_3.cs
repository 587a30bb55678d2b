namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Balanza de comprobacion 1.1 o 1.3
    /// </summary>
    public class BalanzaSACI_1_3
    {
        public string Version { get; set; }
    }
}
