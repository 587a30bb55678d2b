// Stand-in for the Enterprise Library Logging block: only the members this repository calls.
using System.Configuration;
using System.Xml;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// Handler of the <c>loggingConfiguration</c> section: hands its XML to the LogWriter.
    /// </summary>
    public class LoggingSettings : IConfigurationSectionHandler
    {
        public object Create(object parent, object configContext, XmlNode section)
        {
            return section;
        }
    }

    /// <summary>
    /// Configuration data of a custom trace listener (named by ConfigurationElementType).
    /// </summary>
    public class CustomTraceListenerData
    {
    }

    /// <summary>
    /// Configuration data of a custom formatter (named by ConfigurationElementType).
    /// </summary>
    public class CustomFormatterData
    {
    }
}
