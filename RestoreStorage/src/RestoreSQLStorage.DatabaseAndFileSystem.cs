using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DSLCommon.ErrorHandling;
using RestoreStorage.Entities;
using RestoreStorage.Database;
using DSLCommon.SQLStorage;
using DSLCommon.semaphore;
using NormeFen;


namespace RestoreStorage
{
    /// <summary>
    /// Clase para la restauración de una base de datos
    /// </summary>
    public partial class RestoreSQLStorage
    {
        /// <summary>
        /// Restaura una Base de Datos a su instancia de base de datos
        /// </summary>
        /// <param name="guidDSL">Guid de la DSL que se esta restaurando</param>
        /// <param name="filename">Nombre del archivo de la base de datos</param>
        /// <param name="pathTmp">Ruta temporal del respaldo</param>
        /// <param name="dbName">Nombre de la base de datos</param>
        /// <param name="isTmp">Indica si la restauración es temporal</param>
        /// <returns>Restauración Exitosa</returns>
        private bool restoreDB(string guidDSL, string filename, string pathTmp, string dbName, bool isTmp = false)
        {
            //Obtiene la instancia a SQLProvider
            SQLProvider sqlProvider = SQLProvider.Instance;

            string tmpDB = filename.Replace(".bak", "");
            string nameDB = getDatabaseName(guidDSL, tmpDB);

            //Obtiene la ruta temporal
            string pathRestore = Path.Combine(pathTmp, filename);
            LoggerMessage<RestoreSQLStorage>.loggerVerbose(MethodBase.GetCurrentMethod().Name, string.Format("La ruta temporal del respaldo es {0}", pathRestore), this);
            //Verifica si el archivo existe
            if (!File.Exists(pathRestore))
            {
                String sMsg = String.Format("El respaldo de la base de datos {0} no existe en el respaldo que se esta utilizando", tmpDB);
                LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, sMsg, this);
                return false;
            }

            //Genera la cadena de conexión a la base de datos
            string stringConnection = SqlConnector.getConnectionString(dbMaster);

            //Restaurana la base de datos
            LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name, "Ejecuta el restore en la base de datos", this);
            return sqlProvider.restoreDatabase(dbName, pathRestore, tmpDB, stringConnection);
        }

        /// <summary>
        /// Restaura el File System
        /// </summary>
        /// <param name="filename">Nombre del archivo zip</param>
        /// <param name="pathTmp">Ruta temporal al respaldo</param>
        /// <param name="pathADD">Path al drive de configuración</param>
        /// <param name="storageType">Tipo de almacenamiento</param>
        /// <returns>Restauración Exitosa</returns>
        private bool restoreFS(string guidDSL, string filename, string pathTmp, string pathADD, string storageType, string guidInternal)
        {

            //Obtiene el nombre del archivo
            string tmpFS = filename.Replace(".zip", "");
            string nameFS = getFileSystemName(guidDSL, tmpFS);

            //Unifica el drive en una sola ruta
            string pathFS = System.IO.Path.Combine(pathADD, nameFS);

            //Obtiene la ruta temporal del archivo
            string pathRestore = System.IO.Path.Combine(pathTmp, filename);

            NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Inicia la restauración del file system tipo " + storageType, "Trace", 4, 1, NormeFen.TraceEventType.Verbose, "RestoreSQL", null));

            String messageProcess = "0|0|0|||";
            ProviderProcess idProcess = storageType.Equals(StorageType.postgresql.ToString().ToLower()) ? ProviderProcess.RestoreProccess_PostgreSQLFileSysteml : ProviderProcess.RestoreProccess_FileSystem;

            try
            {
                //Verifica si el archivo existe
                if (!File.Exists(pathRestore))
                {
                    NormeFen.Logger.Write(new NormeFen.LogEntry(String.Format("{0}- El archivo zip del file system de {1} no existe en el respaldo", MethodBase.GetCurrentMethod().Name, storageType), "Trace", 1, 1, NormeFen.TraceEventType.Error, "RestoreSQL", null));
                    ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, idProcess, guidInternal);
                    return false;
                }

                //Borra el directorio
                deleteFolder(pathFS);

                //Descomprime drive ADD
                using (ZipArchive archive = ZipFile.OpenRead(pathRestore))
                {
                    var files = (from p in archive.Entries where isValidFile(p.FullName) select p);
                    if (files.Count() > 0)
                    {
                        if (!Directory.Exists(pathFS))
                        {
                            Directory.CreateDirectory(pathFS);
                        }

                        NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Inicia la extraccion de archivos ", "Trace", 3, 1, NormeFen.TraceEventType.Information, "RestoreSQL", null));
                        foreach (ZipArchiveEntry entryFile in files)
                        {

                            string folder = getFolderName(entryFile.FullName);
                            string fullpath = Path.Combine(pathFS, folder);

                            //Crea el subdirectorio
                            if (!Directory.Exists(fullpath))
                            {
                                Directory.CreateDirectory(fullpath);
                            }
                            entryFile.ExtractToFile(Path.Combine(fullpath, entryFile.Name));
                        }
                    }
                }
                ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, idProcess, guidInternal);
                NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Termina la restauración del file system tipo " + storageType, "Trace", 3, 1, NormeFen.TraceEventType.Information, "RestoreSQL", null));

                return true;

            }
            catch (Exception e)
            {
                NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Error al restaurar el File System - " + e.Message, "Trace", 0, 1, NormeFen.TraceEventType.Critical, "RestoreSQL", null));
                messageProcess += e.Message;
                ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, idProcess, guidInternal);
                return false;
            }
        }



        /// <summary>
        /// Obtiene el nombre del subdirectorio
        /// </summary>
        /// <param name="filePath">Nombre de la ruta del archivo</param>
        /// <returns>Nombre de la carpeta</returns>
        private string getFolderName(string filePath)
        {
            Regex regex = new Regex(@"(\\|\/)?([a-zA-Z])(\\|\/)", RegexOptions.IgnoreCase);
            Match matchFile = regex.Match(filePath);
            try
            {

                return matchFile.Success ? matchFile.Groups[2].Value : "";
            }
            catch (Exception e)
            {
                NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Error al recuperar el subdirectorio - " + e.Message, "Trace", 0, 1, NormeFen.TraceEventType.Critical, "RestoreSQL", null));
                return "";
            }
        }

        /// <summary>
        /// Valida si el archivo a restaurar es válido
        /// </summary>
        /// <param name="pathFile">Ruta del archivo</param>
        /// <returns>Archivo válido</returns>
        private bool isValidFile(string pathFile)
        {
            Regex regexF = new Regex(@"(\\|\/)?[A-Z](\\|\/)([0-9a-z-_]*)\.(xml|[a-z]+)$");
            return regexF.Match(pathFile).Success;

        }

        /// <summary>
        /// Obtiene el nombre de la base de datos
        /// </summary>
        /// <param name="filename">Nombre del backup</param>
        /// <returns>Nombre de la base de datos</returns>
        private string getDatabaseName(string guidDSL, string filename)
        {
            string idDSL = guidDSL.ToLower();
            Regex regexId = new Regex(String.Format(@"({0})", idDSL));
            Regex regexGuid = new Regex(@"([0-9a-zA-Z]{8}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{4}-[0-9a-zA-Z]{12})");

            Match matchId = regexId.Match(filename);
            Match matchGuid = regexGuid.Match(filename);

            string nameDB = string.Empty;

            LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name, "Genera el nombre de la base de datos", this);


            if (matchId.Success)
            {
                nameDB = filename;
            }
            else
            {
                nameDB = matchGuid.Success ? regexGuid.Replace(filename, guidDSL) : String.Format("{0}_{1}", filename, guidDSL);
            }

            LoggerMessage<RestoreSQLStorage>.loggerVerbose(MethodBase.GetCurrentMethod().Name, "El nombre de la base de datos que se genero es " + nameDB, this);

            return nameDB;
        }

        /// <summary>
        /// Obtiene el nombre del file system
        /// </summary>
        /// <param name="guidDSL">Guid de la dsl</param>
        /// <param name="filename">Nombre del archivo</param>
        /// <returns>Nombre del file system</returns>
        private string getFileSystemName(string guidDSL, string filename)
        {
            Regex regex = new Regex(@"_([a-zA-Z0-9](-?))+$");
            String change = String.Format("_{0}", guidDSL);

            return regex.Replace(filename, change);
        }

        /// <summary>
        /// Valida la extensión de un archivo
        /// </summary>
        /// <param name="path">Ruta de archivo</param>
        /// <param name="ext">Extensión esperada</param>
        /// <returns>Archivos válido</returns>
        public bool isValidExtension(string path, string ext)
        {
            ext = ext.Replace(".", "");
            string regExt = "\\." + ext + "$";
            return Regex.Match(path, regExt).Success;
        }

        private void restoreSemaphore(string guidDSL, string guidIntProcess, string errorMsg = "")
        {
            string messageProcess = "0|0|0|||" + errorMsg;
            ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.RestoreProccess_Metadata, guidIntProcess);
            ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.RestoreProccess_PostgreSQLFileSysteml, guidIntProcess);
            ProviderDictionary.setValueDictionaryProcess(guidDSL, messageProcess, ProviderProcess.RestoreProccess_FileSystem, guidIntProcess);
        }

        /// <summary>
        /// Elimina un directorio y su contenido
        /// </summary>
        /// <param name="path">Ruta del directorio</param>
        private void deleteFolder(string path)
        {
            try
            {
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            catch (Exception e)
            {
                NormeFen.Logger.Write(new NormeFen.LogEntry(MethodBase.GetCurrentMethod().Name + "- Error en la eliminación de archivos - " + e.Message, "Trace", 0, 1, NormeFen.TraceEventType.Critical, "RestoreSQL", null));
            }
        }

        /// <summary>
        /// Obtiene la información del respaldo
        /// </summary>
        /// <param name="backupOptions">Información JSON del respaldo</param>
        /// <param name="backupType">Tipo de respaldo. BackupEntities o ContentData</param>
        /// <returns>Lista de elementos</returns>
        private IEnumerable<object> getBackupInfo(dynamic backupOptions, BackupType backupType)
        {
            return ((IEnumerable)backupOptions).Cast<dynamic>().Where(p => ((string)p.backupType).ToLower().Equals(backupType.ToString().ToLower()));
        }

        /// <summary>
        /// Recupera la versión del esquema que se restaura
        /// </summary>
        /// <param name="listBackup">Arreglos de la información del respaldo</param>
        /// <returns>Información de la versión del Json</returns>
        private VersionSchemaDB getVersionSchemaBackup(IEnumerable<dynamic> listBackup)
        {
            VersionSchemaDB versionSchema = new VersionSchemaDB();
            string messageError = "Error al recuperar las versiones de las bases de datos del Json del respaldo";
            try
            {
                string metaVersionSchema = getVersionSchemaDB(listBackup, "metadata");
                string contentVersionSchema = getVersionSchemaDB(listBackup, "content");

                if (metaVersionSchema == null || metaVersionSchema.Equals("") || contentVersionSchema == null || contentVersionSchema.Equals(""))
                {
                    LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name, messageError, this);
                    return versionSchema;
                }

                versionSchema.Content = Convert.ToDouble(contentVersionSchema);
                versionSchema.DocumentMetadata = Convert.ToDouble(metaVersionSchema);

            }
            catch (Exception e)
            {
                LoggerMessage<RestoreSQLStorage>.loggerCritical(MethodBase.GetCurrentMethod().Name, e.Message, this);
            }

            return versionSchema;
        }
        /// <summary>
        /// Obtiene la version del Schema dependiendo del tipo de base de datos
        /// </summary>
        /// <param name="listBackup">Lista de elementos respaldados</param>
        /// <param name="dbType">Tipo de base de datos. Content o Metadata</param>
        /// <returns>Versión del esquema</returns>
        private string getVersionSchemaDB(IEnumerable<dynamic> listBackup, string dbType)
        {

            return listBackup.Where(x => (x.dataType != null) && (((string)x.dataType).Equals(dbType))).Select(h => (string)h.VersionSchema).FirstOrDefault<string>();
        }
    }
}
