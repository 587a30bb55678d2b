namespace DSLCommon.CFDI
{
    /// <summary>
    /// Contabilidad electronica: Auxiliar de cuentas 1.1
    /// </summary>
    public class AuxiliarCtas
    {
        public string Version { get; set; }
    }
}
