/*
 * Abstract base for index-side repositories that return MetadataDocumentRef objects, one or many;
 * it shares its result type with MetadataDocumentRefRepository but is a separate class.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexDocumentRefRepository : IRepository<MetadataDocumentRef>
    {
        #region IRepository<MetadataDocumentRef> Members

        public abstract MetadataDocumentRef GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<MetadataDocumentRef> GetResults<TParameter>(TParameter parametros); 

        #endregion
    }
}
