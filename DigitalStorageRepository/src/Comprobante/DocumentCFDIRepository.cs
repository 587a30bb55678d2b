/*
 * Abstract base for repositories returning DSLCommon.CFDI.Comprobante; the full name is used
 * because the enclosing namespace is itself named Comprobante, so the short name would resolve to
 * that namespace.
 */
using DigitalStorageRepository.Interface;
using DSLCommon.CFDI;
using System.Collections.Generic;

namespace DigitalStorageRepository.Comprobante
{
    public abstract class DocumentCFDIRepository : IRepository<DSLCommon.CFDI.Comprobante>
    {
        #region IRepository<Comprobante> Members

        public abstract DSLCommon.CFDI.Comprobante GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.CFDI.Comprobante> GetResults<TParameter>(TParameter parametros);
        #endregion

    }
}
