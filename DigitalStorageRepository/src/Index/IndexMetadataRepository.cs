/*
 * Abstract base for repositories returning IndexMetadata objects, singly or as a sequence; it
 * keeps no state and leaves parameter handling to subclasses.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexMetadataRepository : IRepository<IndexMetadata>
    {
        #region IRepository<IndexMetadata> Members

        public abstract IndexMetadata GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<IndexMetadata> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
