/*
 * Abstract repository typed on EmptyParameter, which has no members, so neither lookup can return
 * data in its result object; subclasses choose the parameter type at each call.
 */
using DigitalStorageRepository.Parameters.Index;
using DigitalStorageRepository.Interface;

using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class SearchTotalFieldGetSumRepository : IRepository<EmptyParameter>
    {
        #region IRepository<EmptyParameter> Members

        public abstract EmptyParameter GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<EmptyParameter> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
