/*
 * Abstract base for repositories returning HeaderPublicCert objects; a single lookup and a list
 * lookup are both left to subclasses, keyed by whatever parameter object the caller passes.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Certificado
{
    public abstract class HeaderPublicCertRepository : IRepository<HeaderPublicCert>
    {
        #region IRepository<HeaderPublicCert> Members

        public abstract HeaderPublicCert GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<HeaderPublicCert> GetResults<TParameter>(TParameter parametros); 
        #endregion
    }
}
