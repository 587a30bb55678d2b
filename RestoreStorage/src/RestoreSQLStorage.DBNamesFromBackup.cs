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

            string directoryId = createTmpDirectory(guidCompany);

            //Primero tenemos que extraer los datos del control.json
            dynamic backupInfo = getControlDocumentJson(backupName, directoryId);

            if (backupInfo == null)
            {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "El contenido del respaldo no es valido", this);
                return null;
            }

            IEnumerable<dynamic> databases = getBackupInfo(backupInfo.BackupOptions, BackupType.Database);

            string dbName;
            //Documento metadata
            dbName = findDB(backupInfo.BackupOptions, StorageType.Metadata.ToString().ToLower(), DataType.Documentos.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Otros metadata
            string dbName2 = findDB(backupInfo.BackupOptions, StorageType.Metadata.ToString().ToLower(), DataType.Otros.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Documento content
            string dbName3 = findDB(backupInfo.BackupOptions, StorageType.Content.ToString().ToLower(), DataType.Documentos.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            //Otros content
            string dbName4 = findDB(backupInfo.BackupOptions, StorageType.Content.ToString().ToLower(), DataType.Otros.ToString().ToLower(), BackupType.Database.ToString().ToLower());
            if (dbName == null || dbName2 == null || dbName3 == null || dbName4 == null) {
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, "Error al recuperar los nombres de las base de datos", this);
                return null;
            }



            dbc.DBDocumentMetadata = getNameTmp(dbName);
            dbc.DBDocumentContent = getNameTmp(dbName3);
            dbc.DBOtherMetadata = getNameTmp(dbName2);
            dbc.DBOtherContent = getNameTmp(dbName4);
           
            return dbc;
        }
        private string getNameTmp(string dbName)
        {
            return  String.Format("{0}_tmp",dbName);
        }
        
        #endregion
    }
}
