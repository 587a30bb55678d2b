/*
 * Restores a company's SQL backups and prepares its folders and database schemas. initRestoreDB
 * looks up the company's four database names, restores each backup entry into the database chosen
 * by getDBName, and saves progress after each entry. getPercentageRestore sets how much of the
 * progress scale that phase may use. initSchemaDB applies templates to the four databases in turn,
 * and the directory helpers build the company folder under pathInstance. getControlDocumentJson
 * extracts a backup to a temp path and parses its control document.
 */
using DSLCommon.ErrorHandling;
using DSLCommon.SQLStorage;
using Newtonsoft.Json;
using RestoreStorage.Database;
using RestoreStorage.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {
        /// <summary>
        /// Returns null if any of the four database names is null or empty. Otherwise every entry
        /// gets a BackupFile, even when its restore fails, and isSuccess is true only when all
        /// restores succeeded.
        /// </summary>
        private OutputInitRestore initRestoreDB(string guidDSL, string guidProcess, IEnumerable<dynamic> listBackup, string pathTmp, int nBackupFS, Boolean isTmp = false)
        {
            SQLProvider dbManager = SQLProvider.Instance;
            OutputInitRestore output = new OutputInitRestore();
            List<BackupFile> backupFiles = new List<BackupFile>();

            int nSuccessFulRestore = 0;
            int percent = 0;
            int percentForFS = getPercentageRestore(nBackupFS);
            LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name, "Inicia restauración de las bases de datos", this);

            string sqlConnection = SqlConnector.getConnectionString(dbDirectory);
            dbManager.saveProcessProgress(guidDSL, guidProcess, 10, "Restaurando SQL", sqlConnection);
            DBCompany dbCompany = dbManager.getDataCompany(guidDSL, sqlConnection);

            // Each entry's share of the budget is rounded. With nBackupFS 0 the budget is 100, and
            // 3 backups give 33 each. With nBackupFS above 0 the budget is 80, and 3 backups give
            // 27 each. Math.Max keeps an empty list from dividing by zero.
            int percentBackup = Convert.ToInt32(Math.Round((double)percentForFS / Math.Max(listBackup.Count(), 1), MidpointRounding.AwayFromZero));

            string dbName = string.Empty;
            BackupFile backupFile = null;
            if (dbCompany.DBDocumentMetadata == null || dbCompany.DBDocumentMetadata.Equals(string.Empty) ||
                dbCompany.DBDocumentContent == null || dbCompany.DBDocumentContent.Equals(string.Empty) ||
                dbCompany.DBOtherMetadata == null || dbCompany.DBOtherMetadata.Equals(string.Empty) ||
                dbCompany.DBOtherContent == null || dbCompany.DBOtherContent.Equals(string.Empty))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al consultar los nombres de las bases de datos para el indice " + guidDSL, this);
                return null;
            }

            foreach (dynamic backup in listBackup)
            {
                dbName = getDBName(dbCompany, backup);
                // A failed restore is not counted, but the entry is still listed and progress
                // still advances.
                if (restoreDB(guidDSL, (string)backup.backup, pathTmp, dbName, isTmp))
                {
                    nSuccessFulRestore++;
                }
                backupFile = new BackupFile();
                backupFile.dbName = dbName;
                backupFile.storageType = (string)backup.storageType;
                backupFile.dataType = (string)backup.dataType;
                backupFiles.Add(backupFile);
                percent += percentBackup;

                string message = "Restaurando SQL";
                // Any value of 99 or more is clamped to 100 and marked complete. So 3×33=99
                // reports 100, while 3×27=81 under the 80 budget stays at "Restaurando SQL".
                if(percent >= 100 || percent >= 99)
                {
                    percent = 100;
                    message = "Restauracion completa";
                }
                dbManager.saveProcessProgress(guidDSL, guidProcess, percent, message, sqlConnection);
            }
            output.items = backupFiles;
            // This is the last value reported. With an empty list it stays 0, and isSuccess is
            // true because 0 equals 0.
            output.percentageTotal = percent;
            output.isSuccess = listBackup.Count() == nSuccessFulRestore;
            return output;
        }

        /// <summary>
        /// Gives 100 when there are no file-system backups and 80 when there are. That leaves 20
        /// points of the scale outside the SQL phase.
        /// </summary>
        private int getPercentageRestore(int nBackupFS)
        {
            const int percentageTotal = 10;
            int subtotal = 0;
            if (nBackupFS > 0)
            {
                subtotal = 2;
            }
            return (percentageTotal - subtotal) * 10;
        }

        /// <summary>
        /// Applies the DocumentMetadata template to both metadata databases and the Content
        /// template to both content databases. It stops and returns false at the first failure, so
        /// later databases are left untouched.
        /// </summary>
        private Boolean initSchemaDB(string guidCompany)
        {
            SQLProvider dbManager = SQLProvider.Instance;
            string sqlConnection = SqlConnector.getConnectionString(dbDirectory);
            DBCompany dbCompany = dbManager.getDataCompany(guidCompany, sqlConnection);
            if (!applySchema(dbCompany.DBDocumentMetadata, "DocumentMetadata"))
            {
                return false;
            }

            if (!applySchema(dbCompany.DBDocumentContent, "Content"))
            {
                return false;
            }

            if (!applySchema(dbCompany.DBOtherMetadata, "DocumentMetadata"))
            {
                return false;
            }

            if (!applySchema(dbCompany.DBOtherContent, "Content"))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens a ScriptApplier with the instance's server credentials for this database. A
        /// failure is logged with the database name before returning false.
        /// </summary>
        private Boolean applySchema(string dbName, string template)
        {
            Boolean result = new ScriptApplier.ScriptApplier(server, userName, password, dbName).ApplySqlScript(template, dbName);
            if (!result)
            {
                string message = String.Format("Error al crear el esquema de datos para la base {0}", dbName);
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, message, this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the company folder is created here. The tmp_ subfolder path is returned without
        /// being created.
        /// </summary>
        private string createTmpDirectory(string guidCompany)
        {
            string TMP = string.Format("tmp_{0}", guidCompany);
            return System.IO.Path.Combine(createDirectoryADD(guidCompany), TMP);
        }

        private string createDirectoryADD(string guidCompany)
        {
            // The folder is named from the company guid and PREFIX_SQL under pathInstance. It is
            // created only if it does not already exist, so repeated calls reuse it.
            string ADD = String.Format("{0}_{1}", guidCompany, PREFIX_SQL);
            string directory = System.IO.Path.Combine(pathInstance, ADD);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            return directory;
        }

        /// <summary>
        /// Returns null if extraction fails or if the control document is missing or empty.
        /// Otherwise it returns the parsed JSON as a dynamic object.
        /// </summary>
        private dynamic getControlDocumentJson(string backupName, string pathTmp)
        {
            if (!extractFile(backupName, pathTmp, false))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "El contenido del respaldo no es valido", this);
                return null;
            }
            string path_ctrldoc = System.IO.Path.Combine(pathTmp, CONTROLDOC);
            string content = getContentFile(path_ctrldoc);
            if (content == null || content.Equals(""))
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "El contenido del JSON controlDocument esta vacio", this);
                return null;
            }
            return JsonConvert.DeserializeObject<dynamic>(content);
        }

    }
}
