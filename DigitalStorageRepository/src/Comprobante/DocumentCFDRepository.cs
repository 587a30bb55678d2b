/*
 * Abstract base for repositories returning DSLCommon.CFD.Comprobante, a sibling of
 * DocumentCFDIRepository, which returns the CFDI type instead; subclasses implement both lookups.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Comprobante
{
    public abstract class DocumentCFDRepository : IRepository<DSLCommon.CFD.Comprobante>
    {
        #region IRepository<DSLCommon.CFD.Comprobante> Members

        public abstract DSLCommon.CFD.Comprobante GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.CFD.Comprobante> GetResults<TParameter>(TParameter parametros);

        #endregion

    }
}
