/*
 * Abstract repository whose result type is the member-less EmptyParameter, so GetResult and
 * GetResults carry no data back; any effect lies in what subclasses do with the parameter.
 */
using DigitalStorageRepository.Interface;
using DigitalStorageRepository.Parameters.Index;
using System.Collections.Generic;

namespace DigitalStorageRepository.Document
{
    public abstract class LockDocumentCertificateRepository : IRepository<EmptyParameter>
    {
        #region IRepository<EmptyParameter> Members

        public abstract EmptyParameter GetResult<TParameter>(TParameter parametros);

        public abstract IEnumerable<EmptyParameter> GetResults<TParameter>(TParameter parametros); 
        #endregion
    }
}
