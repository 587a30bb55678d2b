/*
 * Renders a log entry as an indented XML document whose element prefix and namespace come from the
 * formatter's configuration attributes. The constructor keeps the attribute collection, and Format
 * reads "prefix" and "namespace" from it on every call. The output has a logEntry root carrying
 * Severity and Timestamp attributes, with Title and Message as child elements, all in that
 * namespace.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace NormeFen.Formatters
{
    [ConfigurationElementType(typeof(CustomFormatterData))]
    public class XmlFormatter : LogFormatter
    {
        NameValueCollection Attributes;

        public XmlFormatter(NameValueCollection attributes)
        {
            Attributes = attributes;
        }

        public override string Format(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log)
        {
            string _prefix = Attributes["prefix"];
            string _namespace = Attributes["namespace"];
            using (StringWriter _stringWriter = new StringWriter())
            {
                XmlTextWriter _xmlTextWriter = new XmlTextWriter(_stringWriter);

                _xmlTextWriter.Formatting = Formatting.Indented;
                _xmlTextWriter.Indentation = 2;

                // The false argument writes standalone="no" into the XML declaration.
                _xmlTextWriter.WriteStartDocument(false);

                _xmlTextWriter.WriteStartElement(_prefix, "logEntry", _namespace);
                _xmlTextWriter.WriteAttributeString("Severity", _namespace, log.Severity.ToString());
                // Local time in the current culture's default format, so this text differs between
                // machines with different settings.
                _xmlTextWriter.WriteAttributeString("Timestamp", _namespace, log.TimeStamp.ToLocalTime().ToString());


                _xmlTextWriter.WriteElementString("Title", _namespace, log.Title);

                _xmlTextWriter.WriteElementString("Message", _namespace, log.Message);

                _xmlTextWriter.WriteEndElement();
                _xmlTextWriter.WriteEndDocument();

                return _stringWriter.ToString();
            }
        }

    }
}
