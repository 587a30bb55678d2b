/*
 * Checks a Metadata object's stored Hash against a hash recomputed from its document Body, adding
 * error 12011 on mismatch.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using DSLCommon;

namespace Validator
{
    public class ValidateMetadata : Interface.IValidatorDocument
    {
        public BLBaseClass ValidateMetadataDocument(Metadata metaDocument)
        {
            BLBaseClass blResult = new BLBaseClass();
            // Document is serialized and deserialized as DSLCommon.Document so that its Body alone
            // is serialized and hashed.
            string hash = DSLCommon.Util.GetHashCodeFromString(DSLCommon.Serializer.SerializeObject(DSLCommon.Serializer.DeserializeObject<DSLCommon.Document>(DSLCommon.Serializer.SerializeObject(metaDocument.Document)).Body));
            if (!metaDocument.Hash.Equals(hash))
            {
                blResult.AddError("12011");
            }
            return blResult;
        }
    }
}
