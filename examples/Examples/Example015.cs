using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BusinessRules.SQL.QM.Execution;

namespace Examples
{
    /// <summary>
    /// 015: "&lt;database&gt; [storedProc [@param=value ...]]" prints the connection string built from the
    /// appSettings DBServerName/DBUserName/DBPassword and, given a procedure, runs it (needs SQL Server).
    /// </summary>
    public static class Example015
    {
        public static void Run(string[] args)
        {
            string connection = SqlExecuter.Instance.CreateConnectionString(args[0]);
            Console.WriteLine(connection);
            if (args.Length < 2)
                return;
            var parameters = new List<IDataParameter>();
            for (int i = 2; i < args.Length; i++)
            {
                string[] pair = args[i].Split(new[] { '=' }, 2);
                parameters.Add(new SqlParameter(pair[0], pair[1]));
            }
            DataTable table = SqlExecuter.Instance.ExecuteStoredProcWithResults(args[1], parameters, connection);
            foreach (DataRow row in table.Rows)
                Console.WriteLine(string.Join("\t", row.ItemArray));
        }
    }
}
