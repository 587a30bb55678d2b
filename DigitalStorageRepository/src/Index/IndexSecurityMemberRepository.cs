/*
 * Abstract base for repositories returning IndexSecurityMember objects; both IRepository lookups
 * are abstract, and the unconstrained parameter type lets one subclass accept different parameter
 * classes.
 */
using DigitalStorageRepository.Interface;
using StorageBaseEntities;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexSecurityMemberRepository : IRepository<IndexSecurityMember>
    {
        #region IRepository<IndexSecurityMember> Members

        public abstract IndexSecurityMember GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<IndexSecurityMember> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
