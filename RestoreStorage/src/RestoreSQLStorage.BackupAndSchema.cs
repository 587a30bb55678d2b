/*
 * Restores a company's backup in stages: it unpacks the needed files from a backup archive,
 * rebuilds the company's database schema, checks product versions and then restores the file
 * system in the background. restoreFSInBackground reports progress through
 * SQLProvider.saveProcessProgress. It also writes finish states into ProviderDictionary for the
 * restore process keyed by guidDSL and guidProcess. extractFile always empties pathTmp before
 * writing into it, and restoreFSInBackground deletes that folder when it is done, so both treat
 * pathTmp as a scratch folder for one restore.
 */
using ScriptApplier;
using System;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using DSLCommon.ErrorHandling;
using System.Collections;
using System.Reflection;
using Newtonsoft.Json;
using RestoreStorage.Database;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DSLCommon.SQLStorage;
using DSLCommon.semaphore;
using NormeFen;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {
        /// <summary>
        /// Restores each item's backup with restoreFS, adds 10 to the caller's starting percentage
        /// per item and saves progress after each one. Once the total reaches 98 or more, or there
        /// is only one item, it is clamped to 100 and marked complete: for example, starting at 85
        /// gives 95 and then 100. Any exception ends the run with progress 0 and records the error
        /// message in both finish entries.
        /// </summary>
        public void restoreFSInBackground(string guidDSL, string guidProcess,string pathTmp,string pathADD, IEnumerable<Object> items, int percentageTotal) {
            var providerSql = SQLProvider.Instance;
            string connectionStringDB = string.Empty;
            try
            {
                connectionStringDB = SqlConnector.getConnectionString(dbDirectory);
                var storageType = string.Empty;
                // storageType keeps the value of the last item processed. That is why the
                // single-item branch below can use it to pick the finish entry; with no items it
                // stays empty and no finish entry is written.
                foreach (dynamic item in items)
                {
                    storageType = ((string)item.storageType).ToLower();
                    restoreFS(guidDSL, (string)item.backup, pathTmp, pathADD, storageType, guidProcess);
                    percentageTotal += 10;
                    var message = "Restaurando File System";
                    if (percentageTotal >= 100 || percentageTotal >= 98 || items.Count() == 1)
                    {
                        percentageTotal = 100;
                        message = "Restauracion completa";
                    }
                    providerSql.saveProcessProgress(guidDSL, guidProcess, percentageTotal, message, connectionStringDB);
                }
                deleteFolder(pathTmp);
                // The finish entry is written only for a single item: a default storage type ends
                // the active restore, and any other type ends the ordinary restore.
                if (items.Count() == 1) {
                    var valueProvider = storageType.Equals(StorageType.Default.ToString().ToLower()) ? ProviderProcess.SQLStorageFinishActiveRestore : ProviderProcess.SQLStorageFinishRestore;
                    ProviderDictionary.setValueDictionaryProcess(guidDSL, "0|0|0|||", valueProvider, guidProcess);
                    Logger.Write(new LogEntry(String.Format("{0} - {1}", MethodBase.GetCurrentMethod().Name, @"Removiendo el bloqueo para " + valueProvider.ToString()), "Trace", 3, 1, TraceEventType.Information, "RestoreSQL"));
                }
            }
            catch (Exception e)
            {
                Logger.Write(new LogEntry(MethodBase.GetCurrentMethod().Name + "- Error al leer el lista de File system - " + e.Message, "Trace", 0, 1, TraceEventType.Critical, "RestoreSQL"));
                // The exception message goes after the separators so that it lands in the key's
                // last field.
                var keyDictionary = "0|0|0||||" + e.Message;
                ProviderDictionary.setValueDictionaryProcess(guidDSL, keyDictionary, ProviderProcess.SQLStorageFinishRestore, guidProcess);
                ProviderDictionary.setValueDictionaryProcess(guidDSL, keyDictionary, ProviderProcess.SQLStorageFinishActiveRestore, guidProcess);
                providerSql.saveProcessProgress(guidDSL, guidProcess, 0, "Error al restaurar el File system - " + e.Message, connectionStringDB);
                return;
            }
        }

        public bool extractFile(string sourcePath,string pathTmp, bool onlyJson = false)
        {
            try
            {
                // The archive path is built as <indexLocationPath>/Respaldos/<sourcePath>.zip,
                // with indexLocationPath read from the DigitalStorage AppSettings.
                string namefile = Path.Combine(Path.Combine((string)_config.GetValue("DigitalStorage", "AppSettings", "indexLocationPath"),"Respaldos"), sourcePath + ".zip");
                // Files from an earlier run are removed so that only this archive's contents
                // remain in pathTmp.
                deleteFolder(pathTmp);
                using (ZipArchive archive = ZipFile.OpenRead(namefile))
                {
                    // The filter matches the extension anywhere in the entry path, not only at its
                    // end. files is a lazy query, so each Count() and the loop below evaluate it
                    // again.
                    var files = onlyJson ? archive.Entries.Where(p => p.FullName.Contains(".json")) : archive.Entries.Where(p => p.FullName.Contains(".zip") || p.FullName.Contains(".json") || p.FullName.Contains(".bak"));
                    LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name, "Extraccion de archivos con extension .zip, .json y .bak", this); 
                    if (files.Count() > 0)
                    {
                        if (!Directory.Exists(pathTmp))
                        {
                            Directory.CreateDirectory(pathTmp);
                        }
                        foreach (var file in files)
                        {
                            // Entries are extracted by file name only, so archive folders are
                            // flattened. Two entries with the same name make ExtractToFile throw,
                            // and the method then returns false.
                            file.ExtractToFile(Path.Combine(pathTmp, file.Name));
                        }
                    }
                    LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name, "Fin de extracción de archivos con extension .zip, .json y .bak", this);
                    // Returns true only when at least one matching entry was found and extracted;
                    // any failure, including a missing archive, gives false.
                    return files.Count() > 0;
                }
            }
            catch (Exception e)
            {
                LoggerMessage<RestoreSQLStorage>.loggerCritical(MethodBase.GetCurrentMethod().Name, "Error en la extracción de datos - " + e.Message, this);
                return false;
            }
        }

        public string getContentFile(string pathFile)
        {
            // Reads the whole file as text; a missing file throws to the caller.
            using (StreamReader streamReader = File.OpenText(pathFile))
            {
                return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Realiza la eliminacion del respectivo esquema para la compañia, por lo tanto la informacion del storage de la
        /// empresa quedara eliminada y en blanco 
        /// </summary>
        /// <param name="guidCompany">GUID de la compañia para eliminar o crear los esquemas </param>
        /// <returns>Retorna el valor true si los esquemas fueron generados correctamente o false si hay algun error</returns>
        public bool restoreSchemaDB(string guidCompany)
        {
            // The steps run in order against the Master connection and stop at the first failure:
            // the old databases must be dropped before the schema is created, and it must exist
            // before initSchemaDB fills it.
            var providerSql = SQLProvider.Instance;
            var connectionStringMasterSql = SqlConnector.getConnectionString("Master");
            if (!providerSql.deleteCompanyDB(guidCompany, connectionStringMasterSql))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al eliminar las bases de datos de la empresa", this);
                return false;
            }
            if (!providerSql.createSchemaDB(guidCompany, maxSizeDB, maxSizeLogDB, connectionStringMasterSql))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al crear los esquemas para las bases de datos", this);
                return false;
            }
            if (!initSchemaDB(guidCompany))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al crear los esquemas para la empresa " + guidCompany, this);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metodo que verifica la version del producto en la base de datos y la compara con la versión de producto a restaurar
        /// </summary>
        /// <param name="productVersion">Version del producto para comparar</param>
        private bool checkProductVersionSQL(string productVersion)
        {
            var providerSql = SQLProvider.Instance;
            var connectionStringMasterSql = SqlConnector.getConnectionString(dbMaster);
            var productVersionInDB = providerSql.getProductVersion(connectionStringMasterSql);
            // productVersionDB actually holds the version passed in, and productVersionRestore
            // holds the one read from the database.
            var productVersionDB = extractProduct(productVersion);
            var productVersionRestore = extractProduct(productVersionInDB);
            // If either value has no major.minor prefix, or parses to 0.0, it equals an empty
            // Version and the check passes.
            if (productVersionDB == new Version() || productVersionRestore == new Version())
            {
                return true;
            }
            else
            {
                // Passes when the database version is at least the requested one: for example,
                // "3.2.1" against a database at "3.4" compares 3.4 >= 3.2 and gives true.
                return productVersionRestore >= productVersionDB;
            }
        }
        /// <summary>
        /// Extrae la versión (mayor.menor) en forma de Version para facilitar la compararación
        /// </summary>
        /// <param name="productVersion"> Version del Producto</param>
        private Version extractProduct(string productVersion)
        {
            // Keeps only the leading major.minor part: "10.2.3" becomes 10.2, while "v10.2" does
            // not match and gives 0.0.
            var resultMatch = System.Text.RegularExpressions.Regex.Match(productVersion, @"^[0-9]+\.[0-9]+");
            if (!resultMatch.Success)
            {
                return new Version();
            }
            return new Version(resultMatch.Value);
        }
    }
}
