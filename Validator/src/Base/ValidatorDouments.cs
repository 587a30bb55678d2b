/*
 * Base for the validators: holds one response and one reader settings object, and its handler
 * turns schema errors and warnings raised through those settings into response entries.
 */
using DSLCommon;
using System.Xml;
using System.Xml.Schema;

namespace Validator.Base
{
    public abstract class ValidatorDouments
    {
        public ValidateXMLResponse res;

        public ValidatorDouments()
        {
            res = new ValidateXMLResponse();
        }

        public void configDocument_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Error)
                res.AddError(e.Message);
            else if (e.Severity == XmlSeverityType.Warning)
                res.AddWarning(e.Message);
        }

        public XmlReaderSettings settings = new XmlReaderSettings();

    }
}
