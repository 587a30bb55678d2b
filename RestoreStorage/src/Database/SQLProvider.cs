/*
 * Wraps calls to SQL Server stored procedures used by a restore workflow behind one lazily created
 * shared instance. Each public method builds a parameter list and passes it, with a procedure name
 * and a connection string, to one of two private helpers. It then turns the outcome into a simple
 * value: a bool, a count, a string or a filled entity. The helpers open a fresh connection on
 * every call, so no connection or other state is kept between calls besides the singleton itself.
 * Every public method catches any exception, passes the method name and message to LoggerMessage,
 * and returns a default instead of rethrowing.
 */
using DSLCommon.ErrorHandling;
using RestoreStorage.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
	
namespace RestoreStorage.Database
{
    public class SQLProvider
    {
        /// <summary>
        /// Marked volatile so the unlocked null test in Instance sees a fully constructed object
        /// written by another thread.
        /// </summary>
        private static volatile SQLProvider instance = null;
        /// <summary>
        /// Lock object guarding creation of instance; it is used only inside the Instance getter.
        /// </summary>
        private static object syncInst = new Object();

        public static SQLProvider Instance
        {
            get
            {
                // Double-checked locking: once the instance exists, this outer test skips the
                // lock. The second test inside the lock stops two threads that both saw null from
                // each creating an object.
                if (SQLProvider.instance == null)
                {
                    lock (SQLProvider.syncInst)
                    {
                        if (SQLProvider.instance == null)
                        {
                            SQLProvider.instance = new SQLProvider();
                        }
                    }
                }
                return SQLProvider.instance;
            }
        }

        public bool deleteProcessControl(string guidCompany, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidCompany", guidCompany),
                    new SqlParameter("@ProcessID", 2)
                }; 
                this.executeStoredProc("spDelProcessControl", parameters, connString);
                return true;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when spDeleteDBTmp returns a row whose Result column parses to 1;
        /// every other outcome returns false.
        /// </summary>
        public bool deleteDBTmp(string guidCompany, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidCompany", guidCompany),
                }; 
                DataTable resultsProcedure = this.executeStoredProcWithResult("spDeleteDBTmp", parameters, connString);
                if (resultsProcedure.Rows.Count > 0)
                {
                    // Example: Result "1" gives 1 and true. "0", a missing Result column (read as
                    // 0) or no rows at all give false. A NULL Result becomes "", which makes
                    // Convert.ToInt32 throw; that is logged and also yields false.
                    int resultValue = resultsProcedure.Columns.Contains("Result") ? Convert.ToInt32(resultsProcedure.Rows[0]["Result"].ToString()) : 0;
                    return resultValue == 1;
                }
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Returns the integer in the Result column of the first row from spBulkInsertByRestore. It
        /// returns 0 when there are no rows, the column is absent or any exception occurs, so a
        /// returned 0 can mean any of these.
        /// </summary>
        public int insertInBulk(string destinationDB, string sourceDB, string connString)
        {
            int resultValue = 0;
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@DestinationDB", destinationDB),
                    new SqlParameter("@SourceDB", sourceDB),
                    new SqlParameter("@ShowLog", SqlDbType.BigInt),
                }; 
                // The helper sets CommandTimeout to 0, so a long bulk copy waits with no
                // client-side time limit.
                DataTable resultsProcedure = this.executeStoredProcWithResult("spBulkInsertByRestore", parameters, connString);
                if (resultsProcedure.Rows.Count > 0)
                {
                    resultValue = resultsProcedure.Columns.Contains("Result") ? Convert.ToInt32(resultsProcedure.Rows[0]["Result"].ToString()) : 0;
                }
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return resultValue;
        }
     
        public DBCompany getDataCompany(string guidCompany, string connString)
        {
            // Created before the try so the caller always gets an object. On no rows or an
            // exception, its four properties are left as the DBCompany constructor sets them.
            DBCompany  dataCompany = new DBCompany();
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@pGuid", guidCompany)
                }; 
                DataTable resultsProcedure = this.executeStoredProcWithResult("spGetDD", parameters,connString);
                if (resultsProcedure.Rows.Count > 0)
                {
                    // Each column is checked before it is read, so a missing column yields
                    // string.Empty rather than an exception. A present column holding NULL also
                    // gives an empty string, because DBNull.ToString() returns "".
                    dataCompany.DBDocumentMetadata = resultsProcedure.Columns.Contains("DB_DocumentsMetadata") ? resultsProcedure.Rows[0]["DB_DocumentsMetadata"].ToString() : string.Empty;
                    dataCompany.DBDocumentContent = resultsProcedure.Columns.Contains("DB_DocumentsContent") ? resultsProcedure.Rows[0]["DB_DocumentsContent"].ToString() : string.Empty;
                    dataCompany.DBOtherMetadata = resultsProcedure.Columns.Contains("DB_OthersMetadata") ? resultsProcedure.Rows[0]["DB_OthersMetadata"].ToString() : string.Empty;
                    dataCompany.DBOtherContent = resultsProcedure.Columns.Contains("DB_OthersContent") ? resultsProcedure.Rows[0]["DB_OthersContent"].ToString() : string.Empty;
                }
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return dataCompany;
        }
        
        /// <summary>
        /// Forwards the company GUID and the two size limits unchanged to spCreateSchema; true
        /// means only that no exception occurred.
        /// </summary>
        public bool createSchemaDB(string guidCompany, int maxSizeDB, int maxSizeLog, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidCompany", guidCompany),
                    new SqlParameter("@MaxSizeDBMB", maxSizeDB),
                    new SqlParameter("@MaxSizeLogDB", maxSizeLog)
                };
                this.executeStoredProc("spCreateSchema", parameters, connString);
                return true;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when spDeleteIndex reports Result 2. For example, Result 1, no rows, or a
        /// missing Result column (read as 0) all return false.
        /// </summary>
        public bool deleteCompanyDB(string guidCompany, string connString)
        {
            int resultValue = 0;
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidCompany", guidCompany)
                }; 
                DataTable resultsProcedure = this.executeStoredProcWithResult("spDeleteIndex", parameters, connString);
                if (resultsProcedure.Rows.Count > 0)
                {
                    resultValue = resultsProcedure.Columns.Contains("Result") ? Convert.ToInt32(resultsProcedure.Rows[0]["Result"].ToString()) : 0;
                }
                return resultValue == 2;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Builds a VersionSchemaDB from every row of spGetCurrentVersionSc, which takes no
        /// parameters.
        /// </summary>
        public VersionSchemaDB getCurrentVersionDB(string connString)
        { 
            VersionSchemaDB versionDB = new VersionSchemaDB();
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                   
                };
                DataTable resultsProcedure = this.executeStoredProcWithResult("spGetCurrentVersionSc", parameters, connString);
                if (resultsProcedure.Rows.Count > 0)
                {
                    // Rows are applied in order, so if two rows share a DataBaseType, the later
                    // row's CurrentVersion wins.
                    foreach (DataRow row in resultsProcedure.Rows)
                    {
                        string dataBaseType = row["DataBaseType"].ToString(); 
                        // Rows whose DataBaseType is NULL or empty are skipped, and so are types
                        // other than DocumentMetadata and Content.
                        if (!row.IsNull("DataBaseType") && !dataBaseType.Equals(""))
                        {
                            if(dataBaseType.Equals("DocumentMetadata"))
                            {
                                versionDB.DocumentMetadata = Convert.ToDouble(row["CurrentVersion"].ToString());
                            }
                            else if (dataBaseType.Equals("Content"))
                            {
                                versionDB.Content = Convert.ToDouble(row["CurrentVersion"].ToString());  
                            } 
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return versionDB;
        }

        public bool restoreDatabase(string nameDB, string pathFile, string originalNameBackup, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@backupFile", pathFile),
                    new SqlParameter("@dbName", nameDB),
                    new SqlParameter("@dbNameBackup", originalNameBackup)
                }; 
                this.executeStoredProc("spRestoreDB", parameters, connString);
                return true;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }
        
        /// <summary>
        /// Each dictionary entry becomes one SqlParameter named by its key, so the keys must match
        /// spSetDD's parameter names. An empty dictionary calls the procedure with no parameters. A
        /// null dictionary throws inside the try and returns false.
        /// </summary>
        public bool updateDatabaseDirectory(string guidCompany, Dictionary<string, string> parameters, string connString)
        {
            try
            {
                List<IDataParameter> storageParameters = new List<IDataParameter>();
                if (parameters.Count > 0)
                {
                    foreach (KeyValuePair<string, string> parameter in parameters)
                    { 
                        storageParameters.Add(new SqlParameter(parameter.Key, parameter.Value));
                    }
                }
                this.executeStoredProc("spSetDD", storageParameters, connString); 
                return true;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Calls the same spGetDD as getDataCompany, but only reports whether at least one row came
        /// back.
        /// </summary>
        public bool existDatabaseDirectory(string guidCompany, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@pGuid", guidCompany)
                }; 
                DataTable resultsProcedure = this.executeStoredProcWithResult("spGetDD", parameters, connString);
                return resultsProcedure.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        public void saveProcessProgress(string guidCompany, string guidControl, int percentage, string ProcessDescription, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidControl", guidControl),
                    new SqlParameter("@GuidCompany", guidCompany),
                    new SqlParameter("@Percentage", percentage),
                    new SqlParameter("@ID_Process", 2),
                    new SqlParameter("@ProcessDescription", ProcessDescription),
                    new SqlParameter("@StatusProcess", "Restore")
                };
                this.executeStoredProc("spProcessMonitor", parameters, connString);
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
        }
        
        /// <summary>
        /// All six values are sent to spSetOwner as string parameters without conversion, including
        /// read and write; true means only that no exception occurred.
        /// </summary>
        public bool updateOwner(string guidCompany, string guidOwner, string applicationType, string memberType, string read, string write, string connString)
        {
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {
                    new SqlParameter("@GuidCompany", guidCompany),
                    new SqlParameter("@GuidOwner", guidOwner),
                    new SqlParameter("@ApplicationType", applicationType),
                    new SqlParameter("@MemberType", memberType),
                    new SqlParameter("@Read", read),
                    new SqlParameter("@Write", write)
                }; 
                this.executeStoredProc("spSetOwner", parameters, connString);
                return true;
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return false;
        }

        /// <summary>
        /// Returns the VersionSQL column of the first row from spGetProductVersion. It returns an
        /// empty string on no rows, a missing column or an exception.
        /// </summary>
        public string getProductVersion(string connStr)
        {
            string versionSQL = string.Empty;
            try
            {
                List<IDataParameter> parameters = new List<IDataParameter> {  
                };
                DataTable resultsProcedure = this.executeStoredProcWithResult("spGetProductVersion", parameters, connStr);
                if (resultsProcedure.Rows.Count > 0)
                { 
                    versionSQL = resultsProcedure.Columns.Contains("VersionSQL") ? resultsProcedure.Rows[0]["VersionSQL"].ToString() : string.Empty;
                }
            }
            catch (Exception ex)
            {
                LoggerMessage<SQLProvider>.loggerCritical(MethodBase.GetCurrentMethod().Name, ex.Message, this);
            }
            return versionSQL;
        }
         
        /// <summary>
        /// Opens a new connection per call, runs the stored procedure and loads the rows its reader
        /// returns into a DataTable. Exceptions are not caught here; they reach the public caller's
        /// catch block.
        /// </summary>
        private DataTable executeStoredProcWithResult(string storedProcName, List<IDataParameter> parameters, string connString)
        {
            DataTable data = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand command = conn.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = storedProcName;
                    command.Parameters.AddRange(parameters.ToArray());
                    // A value of 0 removes the command timeout, so the call waits as long as the
                    // server takes.
                    command.CommandTimeout = 0;
                    IDataReader reader = command.ExecuteReader();
                    // The rows are copied into the table, which stays usable after the connection
                    // is disposed at the end of the using block.
                    data.Load(reader);
                    reader.Dispose();
                    // Clearing detaches the SqlParameter objects from this command, because a
                    // SqlParameter can belong to only one parameter collection at a time.
                    command.Parameters.Clear();
                }
            }
            return data;
        }

        /// <summary>
        /// Uses the same connection and command setup as executeStoredProcWithResult, but runs
        /// ExecuteNonQuery and returns the rows-affected count. The public methods in this class
        /// discard that count.
        /// </summary>
        private int executeStoredProc(string storedProcName, List<IDataParameter> parameters, string connString)
        {
            int countRows = 0;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                conn.Open();
                using (SqlCommand command = conn.CreateCommand())
                {
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = storedProcName;
                    command.Parameters.AddRange(parameters.ToArray());
                    command.CommandTimeout = 0;
                    countRows = command.ExecuteNonQuery();
                    command.Parameters.Clear();
                }
            }
            return countRows;
        }
    }
}
