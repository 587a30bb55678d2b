/*
 * Runs SQL Server stored procedures using a server name and login read once from app settings.
 * Instance lazily creates one shared object. CreateConnectionString combines those settings with a
 * database name into a connection string. The two execute methods take that string, open a new
 * connection for each call, run the named procedure with the given parameters and dispose the
 * connection before returning.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Linq;

namespace BusinessRules.SQL.QM.Execution
{
    public class SqlExecuter
    {
        /// <summary>
        /// Marked volatile so that a thread reading a non-null reference outside the lock sees a
        /// fully constructed object.
        /// </summary>
        private static volatile SqlExecuter instance;
        private static object syncInst = new Object();

        private string _dbServerName;
        private string _dbServerUSR;
        private string _dbServerPWD;

        public SqlExecuter()
        {
            _dbServerName = ConfigurationManager.AppSettings["DBServerName"];
            _dbServerUSR = ConfigurationManager.AppSettings["DBUserName"];
            _dbServerPWD = ConfigurationManager.AppSettings["DBPassword"];
        }

        public static SqlExecuter Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the object exists,
                // and the inner check stops two threads that both passed the outer check from each
                // creating one.
                if (instance == null)
                {
                    lock(syncInst)
                    {
                        if(instance == null)
                        {
                            instance = new SqlExecuter();
                        }
                    }
                }
                
                return instance;
            }
        }

        public string CreateConnectionString(string Database)
        {
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
            connectionString.DataSource = _dbServerName;
            connectionString.UserID = _dbServerUSR;
            connectionString.Password = _dbServerPWD;
            // Only the catalog changes per call; for example, "Sales" gives a string with the
            // configured server and login and an initial catalog of Sales.
            connectionString.InitialCatalog = Database;

            return connectionString.ConnectionString; 

        }


        public DataTable ExecuteStoredProcWithResults(string storedProcName, List<IDataParameter> parameters, string connStr)
        {
            DataTable results = new DataTable();
            using (SqlConnection connection = new SqlConnection(connStr))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = storedProcName;
                    // The list must not be null, and each entry must be a SqlParameter for
                    // SqlCommand to accept it.
                    command.Parameters.AddRange(parameters.ToArray());
                    command.CommandTimeout = 0;  // Set as necessary for the specific stored proc call.
                    IDataReader reader = command.ExecuteReader();
                    // Load copies the rows into the table, so the results stay usable after the
                    // connection is disposed.
                    results.Load(reader);
                    // Clearing detaches the caller's parameters, because a SqlParameter can belong
                    // to only one command's collection at a time and the list may be reused.
                    command.Parameters.Clear();  
                }
            }

            return results;

        }

        public void ExecuteStoredProc(string storedProcName, List<IDataParameter> parameters, string connStr)
        {

            using (SqlConnection connection = new SqlConnection(connStr))
            {
                connection.Open();
                using (SqlCommand command = connection.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = storedProcName;
                    command.Parameters.AddRange(parameters.ToArray());
                    command.CommandTimeout = 0;  // Set as necessary for the specific stored proc call.
                    // Any rows the procedure returns are discarded.
                    command.ExecuteNonQuery();                     
                    command.Parameters.Clear();  
                }
            }
        }
    }
}
