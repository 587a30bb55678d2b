/*
 * Checks a periodic-entries XML string against the XSD chosen by the parsed object's Version,
 * using reader settings and a result object inherited from the base class. Schema violations reach
 * configCFD_ValidationEventHandler and are recorded there. Any exception instead adds code 12021
 * and logs the XML with the message, and the same result is returned in both cases.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using DSLCommon;
using DSLCommon.CFDI;
using Validator.Base;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Diagnostics;

namespace Validator
{
	public class ValidateAccounting : ValidatorDouments
	{
		#region ValidaComprobante

		public ValidateXMLResponse ValidaComprobante(Polizas_1_1 comprobante, string xml, string pathXSD)
		{
			string xsdAccounting = "";
			string TargetNameSpaceAccounting = "";
			// Only "1.1" and "1.3" select a schema; any other version leaves both the file name
			// and the namespace empty.
			if (comprobante.Version == "1.1")
			{
				xsdAccounting = "PolizasPeriodo_1_1.xsd";
				TargetNameSpaceAccounting = "www.sat.gob.mx/esquemas/ContabilidadE/1_1/PolizasPeriodo";
			}
			else if (comprobante.Version == "1.3")
			{
				xsdAccounting = "PolizasPeriodo_1_3.xsd";
				TargetNameSpaceAccounting = "http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/PolizasPeriodo";
			}

			try
			{
				settings.ValidationEventHandler += configCFD_ValidationEventHandler;
				settings.ValidationType = ValidationType.Schema;

				if (!settings.Schemas.Contains(TargetNameSpaceAccounting))
				{
					// Example: version "1.3" with pathXSD "xsd" loads "xsd\PolizasPeriodo_1_3.xsd"
					// on Windows.
					settings.Schemas.Add(TargetNameSpaceAccounting, Path.Combine(pathXSD, xsdAccounting));
				}

				settings.Schemas.Compile();

				using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
				{
					while (reader.Read()) { }
				}
			}
			catch (Exception e)
			{
				res.AddError("12021");
				Logger.Write(new LogEntry(xml + "|" + e.Message, "ExceptionHandling", 1, 1, TraceEventType.Error, "ValidaComprobanteAccounting"));
			}
			return res;
		}

		public void configCFD_ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			if (e.Severity == XmlSeverityType.Error)
			{
				res.AddError(e.Message);
			}
			else if (e.Severity == XmlSeverityType.Warning)
			{
				res.AddWarning(e.Message);
			}
		}
		#endregion
	}
}
