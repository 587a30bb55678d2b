using System;
using DSLCommon.semaphore;
using RestoreStorage;

namespace Examples
{
    /// <summary>
    /// 018 (needs SQL Server at DBServerName and the configuration service of ServicesHost):
    /// "restore &lt;guidCompany&gt; &lt;backupName&gt; [tmp]" restores &lt;indexLocationPath&gt;/Respaldos/&lt;backupName&gt;.zip into
    /// the company and prints its semaphores; "reset &lt;guidCompany&gt;" recreates the company's empty storage.
    /// </summary>
    public static class Example018
    {
        public static void Run(string[] args)
        {
            var restore = new RestoreSQLStorage();
            if (args[0] == "reset")
            {
                Console.WriteLine(restore.restoreSchemaDB(args[1]));
                return;
            }
            string process = Guid.NewGuid().ToString();
            if (args.Length > 3 && args[3] == "tmp")
                restore.restoreSQLTmp(process, args[1], args[2], false, false);
            else
                restore.restoreSQL(process, args[1], args[2]);
            if (ProviderDictionary.Processes.ContainsKey(args[1] + "|" + ProviderProcess.RESTORESQL)
                && !ProviderDictionary.Processes.ContainsKey(args[1] + "|" + ProviderProcess.PROCESSFINISHED))
            {
                Console.WriteLine("The file systems are restored in the background: Enter ends");
                Console.ReadLine();
            }
            foreach (var semaphore in ProviderDictionary.Processes)
                Console.WriteLine(semaphore.Key + " " + semaphore.Value.Value);
        }
    }
}
