using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DSLCommon.semaphore
{
    /// <summary>
    /// Semaforos de los procesos de cada empresa: por llave "guidDSL|proceso", el proceso interno (guidProcess)
    /// y su ultimo mensaje ("avance|...|error").
    /// </summary>
    public static class ProviderDictionary
    {
        public static readonly ConcurrentDictionary<string, KeyValuePair<string, string>> Processes = new ConcurrentDictionary<string, KeyValuePair<string, string>>();

        public static void setValueDictionaryProcess(string guidDSL, string message, ProviderProcess process, string guidProcess)
        {
            Processes[guidDSL + "|" + process] = new KeyValuePair<string, string>(guidProcess, message);
        }
    }
}
