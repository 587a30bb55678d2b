/*
 * Abstract base for repositories returning StorageBaseEntities.Index; the type is fully qualified
 * because the enclosing namespace is named Index and would otherwise win name lookup.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexRepository : IRepository<StorageBaseEntities.Index>
    {
        #region IRepository<Index> Members

        public abstract StorageBaseEntities.Index GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<StorageBaseEntities.Index> GetResults<TParameter>(TParameter parametros); 

        #endregion

    }
}
