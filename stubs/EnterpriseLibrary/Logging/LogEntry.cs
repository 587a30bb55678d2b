// Stand-in for the Enterprise Library Logging block: only the members this repository calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One log message with its categories, severity and title.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            Message = string.Empty;
            Title = string.Empty;
            Categories = new List<string>();
            Severity = TraceEventType.Information;
            TimeStamp = DateTime.UtcNow;
        }

        public LogEntry(object message, string category, int priority, int eventId, TraceEventType severity, string title, IDictionary<string, object> properties = null)
            : this()
        {
            Message = Convert.ToString(message);
            Categories.Add(category);
            Priority = priority;
            EventId = eventId;
            Severity = severity;
            Title = title;
        }

        public string Message { get; set; }

        public ICollection<string> Categories { get; set; }

        public int Priority { get; set; }

        public int EventId { get; set; }

        public TraceEventType Severity { get; set; }

        public string Title { get; set; }

        public DateTime TimeStamp { get; private set; }
    }

    /// <summary>
    /// Static front of the configured log writer.
    /// </summary>
    public static class Logger
    {
        public static void Write(LogEntry log)
        {
            Common.Configuration.EnterpriseLibraryContainer.Current.GetInstance<LogWriter>().Write(log);
        }

        public static void Write(object message, string category, int priority, int eventId, TraceEventType severity, string title)
        {
            Write(new LogEntry(message, category, priority, eventId, severity, title));
        }
    }
}
