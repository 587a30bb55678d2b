/*
 * Abstract base for repositories returning DocumentRef, resolved through the StorageBaseEntities
 * import here; subclasses provide the single and list lookups for their own parameter types.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexDocumentAssociatedRepository : IRepository<DocumentRef>
    {
        #region IRepository<DocumentRef> Members

        public abstract DocumentRef GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DocumentRef> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
