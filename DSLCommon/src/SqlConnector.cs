using System;
using System.Configuration;
using System.Data.SqlClient;

namespace DSLCommon.SQLStorage
{
    public static class SqlConnector
    {
        /// <summary>
        /// Cadena de conexion a la base de datos dbName del servidor del appSettings (DBServerName, DBUserName,
        /// DBPassword); vacia cuando no se conoce la base de datos o el servidor.
        /// </summary>
        public static string getConnectionString(string dbName)
        {
            string server = Util.DecodeValue(ConfigurationManager.AppSettings["DBServerName"]);
            if (String.IsNullOrEmpty(dbName) || String.IsNullOrEmpty(server))
            {
                return string.Empty;
            }
            SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
            connectionString.DataSource = server;
            connectionString.UserID = Util.DecodeValue(ConfigurationManager.AppSettings["DBUserName"]);
            connectionString.Password = Util.DecodeValue(ConfigurationManager.AppSettings["DBPassword"]);
            connectionString.InitialCatalog = dbName;
            return connectionString.ConnectionString;
        }
    }
}
