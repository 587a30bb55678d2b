/*
 * Abstract base for repositories returning QueryViewerRows objects from StorageBaseEntities;
 * subclasses implement the single and sequence lookups against whatever parameter they are given.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class QueryViewerRowsRepository : IRepository<QueryViewerRows>
    {
        #region IRepository<QueryViewerRows> Members

        public abstract QueryViewerRows GetResult<TParameter>(TParameter parametros);
     
        public abstract IEnumerable<QueryViewerRows> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
