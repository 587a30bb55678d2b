/*
 * Restores a company's SQL backup, with an optional file-system part. A static constructor loads
 * paths, size limits and encoded credentials once from the configuration service and AppSettings.
 * Both public entry points call the private restore method. It checks the directory connection,
 * the company record, the backup's control document and the schema versions before it restores the
 * databases. Status is written to the process dictionary, and any file-system restore is handed to
 * a background task.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.IO.Compression;

using System.Configuration;

using ScriptApplier;

using DSLCommon.ErrorHandling;
using DSLCommon.SQLStorage;

using RestoreStorage.Database;

using RestoreStorage.Entities;

using DSLCommon;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;

using NormeFen;

using System.Threading.Tasks;
using System.Collections.Concurrent;
using DSLCommon.semaphore;


namespace RestoreStorage {
    public partial class RestoreSQLStorage {
        /// <summary>
        /// Client for the configuration service. It is only read in the static constructor, which
        /// loads the instance path, the database directory and the master setting from it.
        /// </summary>
        private static SaciReferences.ConfigurationServices.ConfigurationClient _config = new SaciReferences.ConfigurationServices.ConfigurationClient();
        private static string pathInstance = string.Empty;
        private static string dbDirectory = string.Empty;
        private static string dbMaster = string.Empty;
        /// <summary>
        /// The size limits come from AppSettings through ToString and Convert.ToInt32, so a missing
        /// key or a non-numeric value makes the static constructor throw and the type cannot be
        /// used.
        /// </summary>
        private static int maxSizeDB = 0;
        private static int maxSizeLogDB = 0;
        private static string server = string.Empty;
        /// <summary>
        /// The server name, user name and password are stored as AppSettings values and passed
        /// through Util.DecodeValue before they are kept.
        /// </summary>
        private static string userName = string.Empty;
        private static string password = string.Empty;
        private string CONTROLDOC = "controlDocument.json";
        private string PREFIX_SQL = "SQL";

        /// <summary>
        /// Runs once, before the first use of the class, so every instance shares these values.
        /// </summary>
        static RestoreSQLStorage() {
            pathInstance = (string)_config.GetValue("DigitalStorage", "AppSettings", "indexLocationPath");
            dbDirectory = (string)_config.GetValue("Restore", "AppSettings", "dbDirectory");
            dbMaster = (string)_config.GetValue("Restore", "AppSettings", "dbMaster");

            maxSizeDB = System.Convert.ToInt32(ConfigurationManager.AppSettings["MaxSizeDB"].ToString());
            maxSizeLogDB = System.Convert.ToInt32(ConfigurationManager.AppSettings["MaxSizeLogDB"].ToString());
            server = Util.DecodeValue(ConfigurationManager.AppSettings["DBServerName"]);
            userName = Util.DecodeValue(ConfigurationManager.AppSettings["DBUserName"]);
            password = Util.DecodeValue(ConfigurationManager.AppSettings["DBPassword"]);
        }
        /// <summary>
        /// Regular restore: forceUpdate is always false here, so a backup with a newer schema than
        /// the current database is rejected.
        /// </summary>
        public void restoreSQL(string guidProcess, string guidCompany, string backupName, bool isMandatory=false) {
            restore(guidProcess, guidCompany, backupName, isMandatory, false);
        }

        /// <summary>
        /// Temporary restore: isTmp is true, so the database directory entry is not updated after
        /// the databases are restored.
        /// </summary>
        public void restoreSQLTmp(string guidProcess, string guidCompany, string backupName, bool isMandatory, bool forceUpdate) {
            restore(guidProcess, guidCompany, backupName, isMandatory, forceUpdate, true);
        }

        /// <summary>
        /// Early exits report the reason through restoreSemaphore and return without throwing. The
        /// temporary and ADD directories are created before any check runs.
        /// </summary>
        private void restore(string guidProcess, string guidDSL, string backupName, bool isMandatory, bool forceUpdate, bool isTmp=false) {

            string message = string.Empty;
            string pathTmp = this.createTmpDirectory(guidDSL);
            string pathADD = this.createDirectoryADD(guidDSL);
            SQLProvider sqlProvider = SQLProvider.Instance;

            // Logging Inicio
            LoggerMessage<RestoreSQLStorage>.loggerStart(System.Reflection.MethodBase.GetCurrentMethod().Name, "Inicia el proceso de restore", this);

            // The connection string for the database directory is built from the configured
            // dbDirectory value; an empty result means no connection is configured.
            var cadena = SqlConnector.getConnectionString(RestoreSQLStorage.dbDirectory);

            // Logging Informativo
            LoggerMessage<RestoreSQLStorage>.loggerVerbose(System.Reflection.MethodBase.GetCurrentMethod().Name, "Se obtuvo la cadena de conexion a la base de datos", this);

            if (cadena.Equals("")) {
                this.restoreSemaphore(guidDSL, guidProcess, "No existe la conexión al directorio de base de datos");
                // Logging Error
                LoggerMessage<RestoreSQLStorage>.loggerError(System.Reflection.MethodBase.GetCurrentMethod().Name, "No existe la conexión al directorio de base de datos", this);
                return;
            }

            // Runs for every call that gets a connection string, before the check that the company
            // exists.
            sqlProvider.deleteProcessControl(guidDSL, cadena);

            // Validar si la empresa existe
            if (!sqlProvider.existDatabaseDirectory(guidDSL, cadena)) {
                this.restoreSemaphore(guidDSL, guidProcess, "La empresa aún no esta registrada en el directorio de base de datos");
                // Logging Error
                LoggerMessage<RestoreSQLStorage>.loggerError(System.Reflection.MethodBase.GetCurrentMethod().Name, "La empresa aún no esta registrada en el directorio de base de datos", this);
                return;
            }

            // Only the steps from here on are caught below; a failure in the earlier steps reaches
            // the caller.
            try {
                // Descomprimir el archivo control document a una ruta temporal
                dynamic controlDocument = this.getControlDocumentJson(backupName, pathTmp);

                // Validar si el controlDocument existe
                if (controlDocument == null) {
                    this.restoreSemaphore(guidDSL, guidProcess, "El contenido del respaldo no es valido");
                    return;
                }

                // A control document without ProductVersion skips the engine-version check.
                if (controlDocument.ProductVersion != null) {
                    // Validar si se esta restaurando un respaldo de mayor version, no se podra restaurar en una versión menor del motor
                    if (!this.checkProductVersionSQL((string)controlDocument.ProductVersion)) {
                        this.restoreSemaphore(guidDSL, guidProcess, "No se permite restaurar un respaldo de una versión mayor en una version menor de SQL");
                        // Logging Error
                        LoggerMessage<RestoreSQLStorage>.loggerError(System.Reflection.MethodBase.GetCurrentMethod().Name, "No se permite restaurar un respaldo de una versión mayor en una version menor de SQL", this);
                        return;
                    }
                }

                // The backup's company must match the target unless isMandatory is set. A null
                // GuidCompany makes this cast-and-compare throw, which the catch below handles.
                if (!((string)controlDocument.GuidCompany).Equals(guidDSL) && !isMandatory) {
                    message = String.Format("{0} - {1}", System.Reflection.MethodBase.GetCurrentMethod().Name, "No se puede realizar una restauración a una empresa diferente del respaldo");
                    this.restoreSemaphore(guidDSL, guidProcess, message);
                    Logger.Write(new LogEntry(message, "Trace", 1, 1, TraceEventType.Error, "RestoreSQL", null));
                    return;
                }

                // Logging Informativo
                LoggerMessage<RestoreSQLStorage>.loggerInfo(System.Reflection.MethodBase.GetCurrentMethod().Name, "Inicia la lectura del documento de control (controlDocument.Json)", this);

                // Splits the backup options into database entries and file-system entries; both
                // later steps depend on this split.
                IEnumerable<dynamic> entitySQL = this.getBackupInfo(controlDocument.BackupOptions, BackupType.Database);
                IEnumerable<dynamic> fileSystemInfo = this.getBackupInfo(controlDocument.BackupOptions, BackupType.FileSystem);

                VersionSchemaDB currentVersionDB = sqlProvider.getCurrentVersionDB(cadena);
                VersionSchemaDB currentBackupVersion = this.getVersionSchemaBackup(entitySQL);

                OutputInitRestore outRestore = null;

                // Validar si pueder guardar información
                if (currentVersionDB.Content < currentBackupVersion.Content || currentVersionDB.DocumentMetadata < currentBackupVersion.DocumentMetadata) {
                    if (!forceUpdate) {
                        // Logging Error
                        LoggerMessage<RestoreSQLStorage>.loggerError(System.Reflection.MethodBase.GetCurrentMethod().Name, "No se puede restaurar una versión mayor en una versión menor", this);
                        this.restoreSemaphore(guidDSL, guidProcess, "No se puede restaurar una versión mayor en una versión menor");
                        // This branch removes the temporary folder before returning; the earlier
                        // returns inside the try leave it in place.
                        this.deleteFolder(pathTmp);
                        return;
                    }
                }

                // Logging Informativo
                LoggerMessage<RestoreSQLStorage>.loggerInfo(System.Reflection.MethodBase.GetCurrentMethod().Name, "Inicia restauración de las bases de datos", this);

                // Gets the count of file-system entries along with the database entries. A null
                // result ends the run with only a log entry and no restoreSemaphore call.
                outRestore = this.initRestoreDB(guidDSL, guidProcess, entitySQL, pathTmp, fileSystemInfo.Count(), isTmp);

                if (outRestore == null) {
                    LoggerMessage<RestoreSQLStorage>.loggerError(System.Reflection.MethodBase.GetCurrentMethod().Name, "No es posible restaurar la empresa hasta que exista un registro en DB_Directory", this);
                    return;
                }

                // Logging Informativo
                LoggerMessage<RestoreSQLStorage>.loggerInfo(System.Reflection.MethodBase.GetCurrentMethod().Name, "Termina restauración de las bases de datos", this);

                // Only non-temporary restores write the backup's control document into the
                // database directory.
                if (!isTmp) {
                    this.updateDatabaseDirectory(guidDSL, controlDocument);
                }

                // Pipe-delimited status string written under RESTORESQL for this process once the
                // databases are restored.
                string messageProcess = "0|0|0|||";
                ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.RESTORESQL, guidProcess);

                // The file-system restore runs on a task that is started and not awaited, so this
                // method returns while it is still running. The temporary folder is passed to it
                // and is not deleted here. Exceptions inside the task do not reach the catch
                // below.
                if (fileSystemInfo.Count() > 0) {
                    Task task = new Task(() => this.restoreFSInBackground(guidDSL, guidProcess, pathTmp, pathADD, fileSystemInfo, outRestore.percentageTotal));
                    task.Start();
                }
                else {
                    // With no file-system entries, the temporary folder is removed at once and the
                    // same status string is written as both PROCESSSR and PROCESSFINISHED, marking
                    // the process complete.
                    this.deleteFolder(pathTmp);
                    messageProcess = "0|0|0|||";
                    ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.PROCESSSR, guidProcess);
                    ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.PROCESSFINISHED, guidProcess);
                }

                // Logging Fin
                LoggerMessage<RestoreSQLStorage>.loggerStop(System.Reflection.MethodBase.GetCurrentMethod().Name, "Termina el proceso de restore", this);
            }
            catch (System.Exception exp) {
                // On failure the error is reported through restoreSemaphore, the temporary folder
                // is removed, and progress is saved as 0 with the exception text.
                message = String.Format("{0} - {1}", "Error al restaurar el respaldo", exp.Message);
                this.restoreSemaphore(guidDSL, guidProcess, message);
                this.deleteFolder(pathTmp);

                // Logging Error
                LoggerMessage<RestoreSQLStorage>.loggerCritical(System.Reflection.MethodBase.GetCurrentMethod().Name, message, this);

                sqlProvider.saveProcessProgress(guidDSL, guidProcess, 0, "Error al restaurar los datos - " + exp.Message, cadena);
            }
        }
    }
}
