/*
 * Implements the validator interface with no members of its own.
 */
using Validator.Base;
using System.Xml.Schema;
using System.Xml.XPath;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using DSLCommon;

namespace Validator
{
    public class ValidateEmpty : Interface.IValidatorDocument
    {
    }
}
