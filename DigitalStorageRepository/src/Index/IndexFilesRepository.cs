/*
 * Abstract base with one non-generic lookup: a string in, Boolean out.
 */
using System;

namespace DigitalStorageRepository.Index
{
    public abstract class IndexFilesRepository
    {

        #region Members

        public abstract Boolean GetResult(String parametro);

        #endregion
    }
}
