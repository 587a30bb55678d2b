// Stand-in for the Enterprise Library Logging block: only the members this repository calls.
namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    /// <summary>
    /// Turns a log entry into the text a listener writes.
    /// </summary>
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    public abstract class LogFormatter : ILogFormatter
    {
        public abstract string Format(LogEntry log);
    }
}
