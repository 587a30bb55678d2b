using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace DSLCommon.ErrorHandling
{
    /// <summary>
    /// Bitacora de los procesos: cada llamada escribe "metodo - mensaje" en la categoria Trace del bloque de logging,
    /// con el nombre de la clase que la hace como titulo.
    /// </summary>
    public static class LoggerMessage<T>
    {
        public static void loggerStart(string method, string message, T caller)
        {
            write(method, message, 3, TraceEventType.Start);
        }

        public static void loggerStop(string method, string message, T caller)
        {
            write(method, message, 3, TraceEventType.Stop);
        }

        public static void loggerVerbose(string method, string message, T caller)
        {
            write(method, message, 4, TraceEventType.Verbose);
        }

        public static void loggerInfo(string method, string message, T caller)
        {
            write(method, message, 3, TraceEventType.Information);
        }

        public static void loggerError(string method, string message, T caller)
        {
            write(method, message, 1, TraceEventType.Error);
        }

        public static void loggerCritical(string method, string message, T caller)
        {
            write(method, message, 0, TraceEventType.Critical);
        }

        private static void write(string method, string message, int priority, TraceEventType severity)
        {
            Logger.Write(String.Format("{0} - {1}", method, message), "Trace", priority, 1, severity, typeof(T).Name);
        }
    }
}
