namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Auxiliar de folios 1.2
    /// </summary>
    public class RepAuxFol
    {
        public string Version { get; set; }
    }
}
