/*
 * Abstract index base implementing ICRUDRepository and adding two Read overloads, one returning
 * Boolean and one taking two parameters and returning Double; all five operations are abstract.
 */
using DigitalStorageRepository.Interface;
using System;

namespace DigitalStorageRepository.Index
{
    public abstract class CRUDIndexRepository : ICRUDRepository
    {
        #region ICRUDRepository Members

        public abstract void Create<T>(T Parameter);

        public abstract Boolean Read<T>(T Parameter);

        public abstract Double Read<T, Q>(T Parameter1, Q Parameter2);

        public abstract void Update<T>(T parameter);

        public abstract void Delete<T>(T parameter);

        #endregion
    }
}
