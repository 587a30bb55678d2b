using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using System.Collections.Specialized;

namespace NormeFen.Formatters
{
    [ConfigurationElementType(typeof(CustomFormatterData))]
    public class CSVFormatter : ILogFormatter
    {
        public CSVFormatter(NameValueCollection attributes)
        {
          
        }

        public string Format(Microsoft.Practices.EnterpriseLibrary.Logging.LogEntry log)
        {
            var d = "";
            var t = "";
            var s = "";
            var tit = "";
            var m = "";
            d = log.TimeStamp.ToLocalTime().ToString("dd/MM/yyyy");
            t = log.TimeStamp.ToLocalTime().ToString("HH:mm:ss.fff");
            s = log.Severity.ToString();
            tit = log.Title.ToString();
            m  = log.Message.ToString();
            return  d + "," + t + "," + s + "," + tit + "," +m;
        }
    }
}
