namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Auxiliar de cuentas 1.1 o 1.3
    /// </summary>
    public class AuxiliarCtasSACI_1_3
    {
        public string Version { get; set; }
    }
}
