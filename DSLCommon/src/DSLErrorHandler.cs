using System;
using System.Collections.Generic;
using System.Text;

namespace DSLCommon
{
    /// <summary>
    /// Catalogo de errores del almacen documental y detalle de las excepciones
    /// </summary>
    public static class DSLErrorHandler
    {
        private static readonly Dictionary<string, string> Errors = new Dictionary<string, string>
        {
            { "12001", "No se pudo leer el certificado, su llave privada o su contraseña" },
            { "12002", "El certificado es una FIEL" },
            { "12004", "El RFC no corresponde al certificado" },
            { "12005", "El certificado no esta vigente" },
            { "12006", "El certificado fue emitido por una autoridad certificadora de pruebas" },
            { "12008", "El certificado no fue emitido por una autoridad certificadora reconocida" },
            { "12011", "El hash de los metadatos no corresponde al documento" },
            { "12021", "No se pudo validar el documento contra sus esquemas" }
        };

        public static ErrorConfig DSLErrorConvert(string code)
        {
            string message;
            Errors.TryGetValue(code, out message);
            return new ErrorConfig { Code = code, SaciMessage = message ?? code };
        }

        public static string GetDetailErrorMessageExeption(Exception ex)
        {
            var detail = new StringBuilder(ex.GetType().Name + ": " + ex.Message);
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                detail.Append(" | " + inner.GetType().Name + ": " + inner.Message);
            }
            return detail.ToString();
        }
    }
}
