/*
 * Abstract base for repositories returning CertificateInfo; it adds no logic, so concrete
 * subclasses define how the untyped parameter object is read for one or many results.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Certificado
{
    public abstract class CertificadoInfoRepository : IRepository<CertificateInfo>
    {
        #region IRepository<CertificateInfo> Members

        public abstract CertificateInfo GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<CertificateInfo> GetResults<TParameter>(TParameter parametros); 

        #endregion
    }
}
