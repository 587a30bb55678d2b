using System;
using System.Data.SqlClient;
using System.IO;

namespace ScriptApplier
{
    /// <summary>
    /// Aplica a una base de datos el script T-SQL de una plantilla (Templates/&lt;plantilla&gt;.sql, en el ensamblado):
    /// DocumentMetadata para las bases de metadatos y Content para las de contenido de una empresa.
    /// </summary>
    public class ScriptApplier
    {
        private readonly string connectionString;

        public ScriptApplier(string server, string user, string password, string dbName)
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server;
            builder.UserID = user;
            builder.Password = password;
            builder.InitialCatalog = dbName;
            connectionString = builder.ConnectionString;
        }

        public bool ApplySqlScript(string templateName, string dbName)
        {
            try
            {
                string script;
                using (Stream stream = typeof(ScriptApplier).Assembly.GetManifestResourceStream(templateName + ".sql"))
                using (StreamReader reader = new StreamReader(stream))
                {
                    script = reader.ReadToEnd();
                }
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    connection.ChangeDatabase(dbName);
                    using (SqlCommand command = new SqlCommand(script, connection))
                    {
                        command.CommandTimeout = 0;
                        command.ExecuteNonQuery();
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
