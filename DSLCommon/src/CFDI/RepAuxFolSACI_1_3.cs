namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Auxiliar de folios 1.2 o 1.3
    /// </summary>
    public class RepAuxFolSACI_1_3
    {
        public string Version { get; set; }
    }
}
