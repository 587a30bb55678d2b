/*
 * Reads a backup's control document and resolves the four SQL database names it records (metadata
 * and content, each for documents and for other data), then gives each a "_tmp" suffix. The
 * control document is loaded from the path that createTmpDirectory returns for the company. Its
 * BackupOptions are then searched with findDB, using lowercased enum names as keys. Failure at
 * either stage is logged and returns null instead of a partly filled DBCompany.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;

using DSLCommon.ErrorHandling;
using DSLCommon.SQLStorage;

using Newtonsoft.Json.Linq;

using RestoreStorage.Entities;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {

        #region Private Methods

        private DBCompany getDBNamesFromBackup(string guidCompany, string backupName)
        {
            DBCompany dbc = new DBCompany();

            string pathTmp = createTmpDirectory(guidCompany);

            //Primero tenemos que extraer los datos del control.json
            dynamic backupInfo = getControlDocumentJson(backupName, pathTmp);

            // A null result from getControlDocumentJson means the control document could not be
            // used, so no database names are looked up.
            if (backupInfo == null)
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "El contenido del respaldo no es valido", this);
                return null;
            }

            IEnumerable<dynamic> databases = getBackupInfo(backupInfo.BackupOptions, BackupType.Database);

            string dbDocumentMetadata;
            //Documento metadata
            dbDocumentMetadata = findDB(backupInfo.BackupOptions, StorageType.Metadata.ToString().ToLower(), DataType.Documentos.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Otros metadata
            string dbOtherMetadata = findDB(backupInfo.BackupOptions, StorageType.Metadata.ToString().ToLower(), DataType.Otros.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Documento content
            string dbDocumentContent = findDB(backupInfo.BackupOptions, StorageType.Content.ToString().ToLower(), DataType.Documentos.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Otros content
            string dbOtherContent = findDB(backupInfo.BackupOptions, StorageType.Content.ToString().ToLower(), DataType.Otros.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            // All four names are required, so if any one is missing the whole lookup fails and
            // callers never receive a DBCompany with unset names.
            if (dbDocumentMetadata == null || dbOtherMetadata == null || dbDocumentContent == null || dbOtherContent == null) {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al recuperar los nombres de las base de datos", this);
                return null;
            }



            // Each name found in the backup is stored in its temporary form, not as recorded.
            dbc.DBDocumentMetadata = getNameTmp(dbDocumentMetadata);
            dbc.DBDocumentContent = getNameTmp(dbDocumentContent);
            dbc.DBOtherMetadata = getNameTmp(dbOtherMetadata);
            dbc.DBOtherContent = getNameTmp(dbOtherContent);
           
            return dbc;
        }
        private string getNameTmp(string dbName)
        {
            // For example, "Ventas" becomes "Ventas_tmp". The caller only passes names already
            // checked for null.
            return  String.Format("{0}_tmp",dbName);
        }
        
        #endregion
    }
}
