/*
 * Abstract base for repositories whose results are plain strings, a single value or a sequence,
 * with the lookup parameter left to subclasses.
 */
using DigitalStorageRepository.Interface;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class DocumentStringRepository : IRepository<string>
    {
        #region IRepository<string> Members

        public abstract string GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<string> GetResults<TParameter>(TParameter parametros); 
        #endregion
    }
}
