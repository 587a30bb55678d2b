using System;

namespace DSLCommon
{
    /// <summary>
    /// Error del almacen documental con su codigo del catalogo (DSLErrorHandler)
    /// </summary>
    public class ExceptionDSL : Exception
    {
        public ExceptionDSL(string message, string codeError, Exception innerException)
            : base(message, innerException)
        {
            CodeError = codeError;
        }

        public ExceptionDSL(string message, string codeError)
            : base(message)
        {
            CodeError = codeError;
        }

        public string CodeError { get; private set; }
    }
}
