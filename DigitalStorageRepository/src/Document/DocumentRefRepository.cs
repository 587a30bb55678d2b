/*
 * Abstract base for repositories returning DocumentRef, one or a list; here DocumentRef comes
 * through the DSLCommon import, while IndexDocumentAssociatedRepository imports
 * StorageBaseEntities instead.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class DocumentRefRepository : IRepository<DocumentRef>
    {
        #region IRepository<DocumentRef> Members

        public abstract DocumentRef GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DocumentRef> GetResults<TParameter>(TParameter parametros); 

        #endregion
    }
}
