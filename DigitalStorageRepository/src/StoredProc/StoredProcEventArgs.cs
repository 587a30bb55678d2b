/*
 * Event data for StoredProcOperations: the exception on failure and a result string on success.
 */
using System;

namespace DigitalStorageRepository.StoredProc
{
    public class StoredProcFailEventArgs : EventArgs
    {
        public Exception StoredProcException { get; set; }
    };

    public class StoredProcSuccessEventArgs : EventArgs
    {
        public String ExecutionResult { get; set; }
    };
}
