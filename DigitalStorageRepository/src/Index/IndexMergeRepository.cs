/*
 * Abstract base outside IRepository whose generic GetResult and Update both return an int.
 */
using System;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexMergeRepository
    {
        public abstract int GetResult<TParameter>(TParameter parametros);

        public abstract int Update<TParameter>(TParameter parametros);
    }
}
