/*
 * Abstract base for repositories returning ActualStatus objects; it holds no state, and both the
 * single and the list lookup are declared abstract for subclasses.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class DocumentActualStatusRepository : IRepository<ActualStatus>
    {
        #region IRepository<ActualStatus> Members

        public abstract ActualStatus GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<ActualStatus> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
