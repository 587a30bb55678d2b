/*
 * Holds the data for one log record (message, priority, event id, categories, severity, title and
 * extra properties) and carries an Enterprise Library LogEntry as a public field. Its three
 * constructors fill different subsets of these members.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing;

namespace NormeFen
{
    public class LogEntry
    {
        /// <summary>
        /// Only the parameterless constructor creates this object; after the other two constructors
        /// it stays null.
        /// </summary>
        public Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry logEntry;
        #region ' Properties '

        public Object Message { get; set; }

        public int Priority { get; set; }

        public int EventId { get; set; }

        public System.Collections.Generic.ICollection<string> Categories { get; set; }

        public TraceEventType Severity { get; set; }

        public string title { get; set; }

        public System.Collections.Generic.IDictionary<string, object> properties { get; set; }

        #endregion

        #region ' Constructors '

        public LogEntry()
        {
            logEntry = new Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry();
            this.Categories = new List<string>();
        }


        /// <summary>
        /// Wraps the single category in a new list, and keeps the caller's properties dictionary
        /// reference as given, or null when it is omitted.
        /// </summary>
        public LogEntry(Object message, string category, int priority, int eventId, TraceEventType severity, string title, IDictionary<string, Object> properties = null)
        {
            this.Message = message;
            this.Priority = priority;
            this.Categories = new List<string>();
            Categories.Add(category);
            this.EventId = eventId;
            this.Severity = severity;
            this.title = title;
            this.properties = properties;
        }

        /// <summary>
        /// Sets only the message and Verbose severity, so Categories and logEntry stay null.
        /// </summary>
        public LogEntry(Object message)
        {
            Message = message;
            Severity = TraceEventType.Verbose;
        }



        #endregion
    }
}
