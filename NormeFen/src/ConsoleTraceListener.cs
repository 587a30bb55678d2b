/*
 * Writes Enterprise Library log output to the console, coloring each line by severity. TraceData
 * formats a LogEntry with the configured formatter and stores the entry in a field. WriteLine then
 * reads that field to pick a foreground color, prints the line and resets the color. Any other
 * data is printed uncolored through ToString.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using System;
using System.Diagnostics;

namespace NormeFen
{
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class ConsoleTraceListener : CustomTraceListener
    {
        /// <summary>
        /// Set by TraceData just before it calls WriteLine; null means the line prints in the
        /// default color.
        /// </summary>
        Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry;

        public ConsoleTraceListener()
        {

        }

        public override void TraceData(TraceEventCache eventCache, string source, System.Diagnostics.TraceEventType eventType, int id, object data)
        {
            if (data is Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry && this.Formatter != null)
            {
                logEntry = data as Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry;
                WriteLine(this.Formatter.Format(this.logEntry));
                return;
            }
            // Cleared so a plain message does not take the color of the previous entry; this
            // branch also handles a LogEntry when no formatter is configured.
            logEntry = null;
            WriteLine(data.ToString());
        }

        public override void Write(string message)
        {
            Console.Write(message);
        }

        public override void WriteLine(string message)
        {
            if (logEntry != null)
            {
                // Warning, Suspend, Resume and Transfer have no case and print in the current
                // console color.
                switch (logEntry.Severity)
                {
                    case System.Diagnostics.TraceEventType.Error: Console.ForegroundColor = ConsoleColor.Red; break;
                    case System.Diagnostics.TraceEventType.Critical: Console.ForegroundColor = ConsoleColor.Red; break;
                    case System.Diagnostics.TraceEventType.Start: Console.ForegroundColor = ConsoleColor.Green; break;
                    case System.Diagnostics.TraceEventType.Stop: Console.ForegroundColor = ConsoleColor.Green; break;
                    case System.Diagnostics.TraceEventType.Information: Console.ForegroundColor = ConsoleColor.Yellow; break;
                    case System.Diagnostics.TraceEventType.Verbose: Console.ForegroundColor = ConsoleColor.White; break;
                }
            }
            Console.WriteLine(message);
            // Runs after every line so a severity color never carries into later console output.
            Console.ResetColor();
        }
    }
}
