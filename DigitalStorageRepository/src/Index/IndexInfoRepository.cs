/*
 * Abstract base for repositories returning IndexInfo from StorageBaseEntities; both the single and
 * the list lookup are left abstract for subclasses.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexInfoRepository : IRepository<IndexInfo>
    {
        #region IRepository<IndexInfo> Members

        public abstract IndexInfo GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<IndexInfo> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
