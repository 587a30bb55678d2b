namespace Validator.Interface
{
    /// <summary>
    /// Marca de los validadores de documentos
    /// </summary>
    public interface IValidatorDocument
    {
    }
}
