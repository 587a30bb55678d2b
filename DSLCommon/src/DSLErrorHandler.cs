using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;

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
            { "12021", "No se pudo validar el documento contra sus esquemas" },
            { "12033", "El XML del documento con las correcciones aplicadas no es valido" },
            { "12102", "No se encontro el documento en el almacen" },
            { "12301", "No hay archivo que entregar" },
            { "12302", "No se pudo enviar el archivo al servidor FTP" },
            { "12303", "No se pudo enviar el correo" },
            { "12304", "Se cancelo el envio del correo" },
            { "12305", "No se pudo preparar la entrega del documento" },
            { "12306", "No se pudo generar el archivo del documento" },
            { "12307", "No se pudieron comprimir los archivos" },
            { "12308", "No se pudo crear el folder en el servidor FTP" },
            { "12309", "El proveedor de correo no esta configurado" },
            { "12310", "La cuenta de correo no tiene contraseña" },
            { "12401", "La sesion no es valida o no tiene permiso para la operacion" }
        };

        /// <summary>
        /// Escribe el error en la bitacora (categoria ExceptionHandling) y lo devuelve al cliente del servicio como falla,
        /// con el codigo del catalogo (el de una ExceptionDSL) y su mensaje
        /// </summary>
        public static void HandleError(Exception ex, string method)
        {
            WriteError(ex, method);
            var dsl = ex as ExceptionDSL;
            throw new FaultException(ex.Message, new FaultCode(dsl != null ? "DSL" + dsl.CodeError : ex.GetType().Name));
        }

        /// <summary>
        /// Escribe el error en la bitacora (categoria ExceptionHandling)
        /// </summary>
        public static void WriteError(Exception ex, string method)
        {
            Logger.Write(new LogEntry(GetDetailErrorMessageExeption(ex), "ExceptionHandling", 1, 1, TraceEventType.Error, method));
        }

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
