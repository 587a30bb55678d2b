/*
 * Abstract base for repositories returning DSLCommon.Metadata, written with its namespace because
 * a DigitalStorageRepository.Metadata namespace exists and the short name would resolve to it.
 */
using DigitalStorageRepository.Interface;
using DSLCommon;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class DocumentMetadataRespository : IRepository<DSLCommon.Metadata>
    {
        #region IRepository<Metadata> Members

        public abstract DSLCommon.Metadata GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<DSLCommon.Metadata> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
