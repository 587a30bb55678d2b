namespace DSLCommon
{
    /// <summary>
    /// Resultado de validar un XML contra sus esquemas
    /// </summary>
    public class ValidateXMLResponse : BLBaseClass
    {
    }
}
