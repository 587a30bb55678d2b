/*
 * Abstract repository whose results are EmptyParameter instances; since that class has no members,
 * callers gain nothing from a returned object beyond whether one is returned.
 */
using DigitalStorageRepository.Interface;
using DigitalStorageRepository.Parameters.Index;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class CreateIndexRepository : IRepository<EmptyParameter>
    {
        #region IRepository<EmptyParameter> Members

        public abstract EmptyParameter GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<EmptyParameter> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
