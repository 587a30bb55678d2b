/*
 * Validates an XDocument against a schema set, compiling the set first if needed, and collects
 * errors and warnings into one response that validate returns.
 */
using DSLCommon;
using System;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Validator.Base
{
    public class ValidationSchema
    {
        #region Campos

        private readonly XDocument document;
        private readonly XmlSchemaSet schemaSet;
        /// <summary>
        /// Created once per instance, so repeated validate calls keep adding to the same errors and
        /// warnings.
        /// </summary>
        private ValidateXMLResponse response;

        #endregion

        public ValidationSchema(XDocument document, XmlSchemaSet schemaSet)
        {
            this.document = document;
            this.schemaSet = schemaSet;
            response = new ValidateXMLResponse();
            if (!this.schemaSet.IsCompiled)
                this.schemaSet.Compile();
        }

        public ValidateXMLResponse validate()
        {
            return ValidateXMLSchema();
        }

        private ValidateXMLResponse ValidateXMLSchema()
        {
            try
            {
                // Passing the handler makes schema problems arrive as events instead of
                // exceptions.
                document.Validate(schemaSet, ValidationEventHandler);
            
            }
            catch (Exception)
            {
                // Any exception thrown while validating is recorded as this fixed code rather than
                // as its message.
                response.AddError("12021");
            }
            return response;
        }

        private void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Error)
                response.AddError(e.Message);
            else if (e.Severity == XmlSeverityType.Warning)
                response.AddWarning(e.Message);
        }

    }
}
