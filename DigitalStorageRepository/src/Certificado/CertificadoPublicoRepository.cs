/*
 * Abstract base for repositories returning CertificadoPublico objects, one or many; the generic
 * parameter is unconstrained, so subclasses decide which parameter classes they accept.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Certificado
{
    public abstract class CertificadoPublicoRepository : IRepository<CertificadoPublico>
    {
        #region IRepository<CertificadoPublico> Members

        public abstract CertificadoPublico GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<CertificadoPublico> GetResults<TParameter>(TParameter parametros); 

        #endregion
    }
}
