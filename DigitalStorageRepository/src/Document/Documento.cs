/*
 * Abstract document repository that adds a void Add beside the lookups; results are typed
 * DSLCommon.Documento because inside this class the short name Documento means the class itself.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class Documento : IRepository<DSLCommon.Documento>
    {
        #region IRepository<Documento> Members

        public abstract void Add<TParameter>(TParameter parametros);

        public abstract DSLCommon.Documento GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.Documento> GetResults<TParameter>(TParameter parametros); 
        #endregion
    }
}
