/*
 * Abstract base for repositories returning IndexTag objects, one or a sequence, with all lookup
 * logic supplied by subclasses.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexTagRepository : IRepository<IndexTag>
    {
        #region IRepository<IndexTag> Members

        public abstract IndexTag GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<IndexTag> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
