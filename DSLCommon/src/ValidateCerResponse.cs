namespace DSLCommon
{
    /// <summary>
    /// Resultado de validar un certificado; con su llave y contraseña, el PFX armado
    /// </summary>
    public class ValidateCerResponse : BLBaseClass
    {
        public byte[] PFX { get; set; }
    }
}
