/*
 * Abstract create, delete and update base whose subclasses report outcomes by calling
 * OnStoredProcSuccess or OnStoredProcFail, which forward the given sender and arguments to
 * subscribers of the matching event.
 */
using DigitalStorageRepository.Interface;
using System;

namespace DigitalStorageRepository.StoredProc
{
    public abstract class StoredProcOperations : ICRUDRepository
    {
        #region ICRUDRepository implementation

        public abstract void Create<T>(T parameter);

        public abstract void Delete<T>(T parameter);

        public abstract void Update<T>(T parameter);

        #endregion

        public event EventHandler<StoredProcSuccessEventArgs> OnStoredProcSuccessEventHandler;

        public event EventHandler<StoredProcFailEventArgs> OnStoredProcFailEvenHandler;

        protected void OnStoredProcSuccess(object sender, StoredProcSuccessEventArgs args)
        {
            // Without this check, raising an event with no subscribers would throw a
            // NullReferenceException.
            if (OnStoredProcSuccessEventHandler != null)
                OnStoredProcSuccessEventHandler(sender, args);
        }

        protected void OnStoredProcFail(object sender, StoredProcFailEventArgs args)
        {
            if (OnStoredProcFailEvenHandler != null)
                OnStoredProcFailEvenHandler(sender, args);
        }


    }
}
