/*
 * Abstract base for repositories that yield DSLCommon.CFDI.Acuse objects; subclasses supply both
 * the single-result and the list lookup, with the parameter type chosen per call.
 */
using DigitalStorageRepository.Interface;
using DSLCommon.CFDI;
using System.Collections.Generic;

namespace DigitalStorageRepository.Acuse
{
    public abstract class AcuseCFDIRepository : IRepository<DSLCommon.CFDI.Acuse>
    {
        #region IRepository<Acuse> Members

        public abstract DSLCommon.CFDI.Acuse GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.CFDI.Acuse> GetResults<TParameter>(TParameter parametros);

        #endregion
    }
}
