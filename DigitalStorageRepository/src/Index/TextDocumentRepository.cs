/*
 * Abstract base for repositories returning strings, one or a sequence; it has the same shape as
 * DocumentStringRepository but lives in the Index namespace.
 */
using DigitalStorageRepository.Interface;
using System.Collections.Generic;

namespace DigitalStorageRepository.Index
{
    public abstract class TextDocumentRepository : IRepository<string>
    {
        #region IRepository<string> Members

        public abstract string GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<string> GetResults<TParameter>(TParameter parametros);
        #endregion
    }
}
