/*
 * Formats a log entry as one comma-separated line: local date (day/month/year), local 24-hour time
 * with milliseconds, severity name, title and message.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using System.Collections.Specialized;

namespace NormeFen.Formatters
{
    [ConfigurationElementType(typeof(CustomFormatterData))]
    public class CSVFormatter : ILogFormatter
    {
        /// <summary>
        /// The configuration attributes are accepted but not used.
        /// </summary>
        public CSVFormatter(NameValueCollection attributes)
        {
          
        }

        public string Format(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log)
        {
            var date = log.TimeStamp.ToLocalTime().ToString("dd/MM/yyyy");
            var time = log.TimeStamp.ToLocalTime().ToString("HH:mm:ss.fff");
            var severity = log.Severity.ToString();
            var title = log.Title.ToString();
            var message = log.Message.ToString();
            // No header row is written; each call yields one record with the five fields in this
            // fixed order.
            return date + "," + time + "," + severity + "," + title + "," + message;
        }
    }
}
