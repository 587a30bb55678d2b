/*
 * Abstract base for DocumentStatus repositories that, beyond the two IRepository lookups, declares
 * Add and Delete returning int; these sit inside the interface region but are not interface
 * members, so callers need this class type to reach them.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class DocumentStatusRepository : IRepository<DocumentStatus>
    {
        #region IRepository<DocumentStatus> Members

        public abstract DocumentStatus GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DocumentStatus> GetResults<TParameter>(TParameter parametros);

        public abstract int Add<TParameter>(TParameter parametros);

        public abstract int Delete<TParameter>(TParameter parametros);
        #endregion

    }
}
