/*
 * Read contract for one or many TResult values, limited to reference types by the class
 * constraint.
 */
using System.Collections.Generic;

namespace DigitalStorageRepository.Interface
{
    public interface IRepository<TResult> where TResult : class
    {
        TResult GetResult<TParameter>(TParameter parametros);

        IEnumerable<TResult> GetResults<TParameter>(TParameter parametros);
    }
}
