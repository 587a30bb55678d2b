/*
 * Turns messages into Enterprise Library LogEntry objects and hands them to one shared LogWriter,
 * which is resolved from the container when the class is first used. Every Write overload builds a
 * fresh entry, sets its message and severity, and writes it under a single lock, so concurrent
 * callers are serialized. WriteError always logs. WriteInformation and WriteWarning log only when
 * a particular directory exists, and they swallow any exception.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.IO;

namespace NormeFen
{
    public static class Logger
    {
        
        /// <summary>
        /// Resolved during type initialization; if the container cannot supply a LogWriter, the
        /// first use of Logger fails.
        /// </summary>
        public static LogWriter writer = EnterpriseLibraryContainer.Current.GetInstance<LogWriter>();
        private static readonly object writeLock = new object();
        
        public static void Write(LogEntry logEntry)
        {
            var log = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            log.Message = Convert.ToString(logEntry.Message);
            if (logEntry.Categories != null)
                foreach (string cat in logEntry.Categories)
                    log.Categories.Add(cat);
            log.Priority = logEntry.Priority;
            // A null category list leaves the new entry's own collection in place.
            log.Categories = logEntry.Categories ?? log.Categories;
            log.EventId = logEntry.EventId;
            log.Title = logEntry.title ?? log.Title;
            log.Severity = (System.Diagnostics.TraceEventType)logEntry.Severity;
            lock (writeLock)
                writer.Write(log);
        }

        public static void Write(string logEntry)
        {
            var log = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            log.Message = logEntry;
            log.Severity = System.Diagnostics.TraceEventType.Verbose;
            lock (writeLock)
                writer.Write(log);
        }
        
        public static void Write(string logEntry, System.Diagnostics.TraceEventType severity)
        {
            var log = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            log.Message = logEntry;
            log.Severity = severity;
            lock (writeLock)
                writer.Write(log);
        }
        /// <summary>
        /// Here TraceEventType is the NormeFen enum; the cast keeps the meaning because its values
        /// equal those of System.Diagnostics.TraceEventType.
        /// </summary>
        public static void Write(string logEntry, TraceEventType severity)
        {
            var log = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            log.Message = logEntry;
            log.Severity = (System.Diagnostics.TraceEventType)severity;
            lock (writeLock)
                writer.Write(log);
        }
        /// <summary>
        /// Unlike the two helpers below, this one logs unconditionally and lets formatting
        /// exceptions propagate.
        /// </summary>
        public static void WriteError(string message, params object[] args)
        {
            Write(string.Format(message, args), System.Diagnostics.TraceEventType.Error);
        }
        public static void WriteInformation(string message, params object[] args)
        {
            try
            {
                // Builds the path from the Windows drive root; for example, "C:\Windows" gives
                // "C:\" and then "C:\IXVIVIK". Formatting errors are caught below as well.
                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Windows).Substring(0, 3) + "\\IXVIVIK"))
                    Write(string.Format(message, args), System.Diagnostics.TraceEventType.Information);
            }
            catch (Exception)
            {
            }
        }
        public static void WriteWarning(string message, params object[] args)
        {
            try
            {
                if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Windows).Substring(0, 3) + "\\IXVIVIK"))
                    Write(string.Format(message, args), System.Diagnostics.TraceEventType.Warning);
            }
            catch (Exception)
            { 
            }
          
        }
      
    }
}
