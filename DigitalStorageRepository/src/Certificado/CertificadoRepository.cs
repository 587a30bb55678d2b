/*
 * Abstract base for repositories returning DSLCommon.Certificado; the type carries its namespace
 * because the enclosing namespace is also named Certificado, and name lookup would find that
 * first.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Certificado
{
    public abstract class CertificadoRepository : IRepository<DSLCommon.Certificado>
    {
        #region IRepository<DSLCommon.Certificado> Members

        public abstract DSLCommon.Certificado GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.Certificado> GetResults<TParameter>(TParameter parametros); 

        #endregion
    }
}
