/*
 * Abstract base for repositories returning MetadataDocumentRef objects; both lookups are abstract,
 * and the parameter type is fixed only at each call, not by the class.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class MetadataDocumentRefRepository : IRepository<MetadataDocumentRef>
    {
        #region IRepository<MetadataDocumentRef> Members

        public abstract MetadataDocumentRef GetResult<TParameter>(TParameter parametros);


        public abstract IEnumerable<MetadataDocumentRef> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
