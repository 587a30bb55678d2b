/*
 * Hands back the inherited result object for an acknowledgement document as it stands, leaving xml
 * and pathXSD untouched. An exception in the try block would add code 12021 and be logged with the
 * XML.
 */
using System;
using System.Xml.Schema;
using DSLCommon;
using Validator.Base;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;

namespace Validator
{
    public class ValidateAcuse : ValidatorDouments
    {
        #region ValidaComprobanteCfd
        public ValidateXMLResponse ValidateAcuseDocument(string xml, string pathXSD)
        {
            try
            {
                return res;
            }
            catch (Exception e)
            {
                res.AddError("12021");
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidaComprobanteCFD"));
            }
            return res;
        }
        #endregion
    }
}
