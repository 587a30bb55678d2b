/*
 * Validates a comprobante XML string against schemas found through its own schemaLocation
 * attributes. setXSDValidation registers each referenced .xsd that exists under the configured
 * PathXSD folder with SchemaContainer, keyed by its targetNamespace. ValidationSchema then checks
 * the XDocument against SchemaContainer.XmlSchemaSet, and its result replaces res.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using DSLCommon;
using Validator.Base;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using DSLCommon.CFDI;
using SaciReferences.ConfigurationServices;

namespace Validator
{
    public class ValidateComprobanteSchema
    {
        public List<string> errors;
        public ValidateXMLResponse res;
        public ValidateComprobanteSchema()
        {
            errors = new List<string>();
            res = new ValidateXMLResponse();
        }

        public List<string> getErrors()
        {
            return errors;
        }

        public ValidateXMLResponse ValidaComprobante(string xml)
        {
            XmlDocument docFixed = new XmlDocument();
            // With XmlResolver set to null, LoadXml does not fetch external resources that the
            // document references.
            docFixed.XmlResolver = null;
            try
            {
                XDocument node = XDocument.Load(new StringReader(xml));
                docFixed.LoadXml(xml);
                setXSDValidation(docFixed);
                ValidationSchema schemaValidator = new ValidationSchema(node, SchemaContainer.XmlSchemaSet);
                res = schemaValidator.validate();
            }
            catch (Exception e)
            {
                Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, System.Diagnostics.TraceEventType.Error, "ValidaComprobanteCFDI", null));
                // Failures are logged with the full xml and then rethrown, so this validator
                // reports them to the caller instead of as an error code.
                throw e;
            }
            return res;
        }

        private void setXSDValidation(XmlDocument docFixed)
        {
            String PathXSD = (String)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "PathXSD");
            XmlNodeList nodeListNoFixed = null;

            nodeListNoFixed = docFixed.SelectNodes("//@*[local-name()='schemaLocation']");


            if (nodeListNoFixed != null)
            {
                if (nodeListNoFixed.Count > 0)
                {
                    foreach (XmlNode node in nodeListNoFixed)
                    {
                        if (node != null)
                        {
                            // Line breaks and tabs become spaces so the value splits into tokens;
                            // runs of spaces leave empty tokens, which fail the .xsd test and are
                            // skipped.
                            string[] schemaValues = node.Value.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Replace("\t", " ").Split(' ');
                            foreach (string schemaValue in schemaValues)
                            {
                                if (schemaValue.EndsWith(".xsd"))
                                {
                                    // The greedy pattern strips everything up to the last '/', '\'
                                    // or ':': "dir\sub/cfdv32.xsd" becomes "cfdv32.xsd". PathXSD
                                    // is then prefixed, so it needs a trailing separator; files
                                    // absent locally are skipped.
                                    String pathXsd = PathXSD + Regex.Replace(schemaValue, @"(.*[/\\:])", "");
                                    if (File.Exists(pathXsd))
                                    {
                                        XmlDocument compDoc = new XmlDocument();
                                        compDoc.Load(pathXsd);
                                        // Each XSD must use the xs prefix on its root and carry a
                                        // targetNamespace; otherwise an exception reaches
                                        // ValidaComprobante, which logs and rethrows it.
                                        SchemaContainer.AddXsd(((XmlElement)compDoc.GetElementsByTagName("xs:schema")[0]).Attributes["targetNamespace"].Value, pathXsd);
                                    }

                                }
                            }
                        }

                    }
                }
            }

        }


    }


}
