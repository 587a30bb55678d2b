// Stand-in for the Enterprise Library Logging block: only the members this repository calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Writes log entries to the listeners of their categories, as the <c>loggingConfiguration</c> section of the
    /// exe's configuration sets them up:
    /// <code>
    /// &lt;loggingConfiguration defaultCategory="General"&gt;
    ///   &lt;listeners&gt;&lt;add name="Console" type="NormeFen.ConsoleTraceListener, NormeFen" formatter="CSV" /&gt;&lt;/listeners&gt;
    ///   &lt;formatters&gt;&lt;add name="CSV" type="NormeFen.Formatters.CSVFormatter, NormeFen" /&gt;&lt;/formatters&gt;
    ///   &lt;categorySources&gt;&lt;add name="General"&gt;&lt;listeners&gt;&lt;add name="Console" /&gt;&lt;/listeners&gt;&lt;/add&gt;&lt;/categorySources&gt;
    /// &lt;/loggingConfiguration&gt;
    /// </code>
    /// A formatter gets its other attributes (such as prefix or namespace) in its constructor. An entry whose
    /// categories have no source goes to the default category.
    /// </summary>
    public class LogWriter
    {
        private readonly Dictionary<string, List<TraceListener>> categorySources = new Dictionary<string, List<TraceListener>>();
        private readonly string defaultCategory;

        public LogWriter()
        {
            var section = ConfigurationManager.GetSection("loggingConfiguration") as XmlNode;
            if (section == null)
            {
                throw new ConfigurationErrorsException("The section loggingConfiguration is missing from the configuration.");
            }
            defaultCategory = ((XmlElement)section).GetAttribute("defaultCategory");

            var formatters = new Dictionary<string, ILogFormatter>();
            foreach (XmlElement add in section.SelectNodes("formatters/add"))
            {
                var attributes = new NameValueCollection();
                foreach (XmlAttribute attribute in add.Attributes)
                {
                    if (attribute.Name != "name" && attribute.Name != "type")
                    {
                        attributes.Add(attribute.Name, attribute.Value);
                    }
                }
                formatters[add.GetAttribute("name")] = (ILogFormatter)Activator.CreateInstance(Type.GetType(add.GetAttribute("type"), true), attributes);
            }

            var listeners = new Dictionary<string, TraceListener>();
            foreach (XmlElement add in section.SelectNodes("listeners/add"))
            {
                var listener = (CustomTraceListener)Activator.CreateInstance(Type.GetType(add.GetAttribute("type"), true));
                listener.Name = add.GetAttribute("name");
                if (add.HasAttribute("formatter"))
                {
                    listener.Formatter = formatters[add.GetAttribute("formatter")];
                }
                listeners[listener.Name] = listener;
            }

            foreach (XmlElement add in section.SelectNodes("categorySources/add"))
            {
                categorySources[add.GetAttribute("name")] = add.SelectNodes("listeners/add").Cast<XmlElement>()
                    .Select(l => listeners[l.GetAttribute("name")]).ToList();
            }
        }

        public void Write(LogEntry log)
        {
            var categories = (log.Categories ?? new string[0]).Where(c => c != null && categorySources.ContainsKey(c)).ToList();
            if (categories.Count == 0 && categorySources.ContainsKey(defaultCategory))
            {
                categories.Add(defaultCategory);
            }
            lock (this)
            {
                foreach (var listener in categories.SelectMany(c => categorySources[c]).Distinct())
                {
                    listener.TraceData(new TraceEventCache(), listener.Name, log.Severity, log.EventId, log);
                }
            }
        }
    }
}
