/*
 * Copies a company's fields from a dynamic control document into the directory database, then
 * updates its owners. It gathers the non-blank fields into a dictionary and hands them to the SQL
 * provider with the company GUID. It passes the owners to updateOwners. Any failure is logged as
 * critical and not rethrown.
 */
using DSLCommon.ErrorHandling;
using DSLCommon.SQLStorage;
using RestoreStorage.Database;
using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {
        #region MetodosPrivados
        private void updateDatabaseDirectory(String guidDSL, dynamic docControljson)
        {
            var sqlProvider = SQLProvider.Instance;
            try
            {
                // The same connection string is used for both the property update and the owners
                // update below.
                String connectionString = SqlConnector.getConnectionString(dbDirectory);
                LoggerMessage<RestoreSQLStorage>.loggerVerbose(System.Reflection.MethodBase.GetCurrentMethod().Name, "La cadena de conexion a la base de datos es " + connectionString, this);
                LoggerMessage<RestoreSQLStorage>.loggerInfo(System.Reflection.MethodBase.GetCurrentMethod().Name, "Inicia la actualización del directorio de empresas", this);
                // GuidCompany is always added. Each other field is added only when it is non-null
                // and non-empty, so blank fields are left out rather than sent as empty strings.
                // For example, Version "" and RFC "ABC" give a dictionary holding just GuidCompany
                // and RFC.
                Dictionary<string, string> propiedades = new Dictionary<string, string>();
                propiedades.Add("GuidCompany", guidDSL);
                // The fields are read dynamically, so a value that cannot be cast to string throws
                // at runtime and ends up in the catch below.
                if (docControljson.Version != null && !((string)docControljson.Version).Equals(""))
                {
                    propiedades.Add("Version", (string)docControljson.Version);
                }
                if (docControljson.NombreEmpresa != null && !((string)docControljson.NombreEmpresa).Equals(""))
                {
                    propiedades.Add("NombreEmpresa", (string)docControljson.NombreEmpresa);
                }
                if (docControljson.Syncronized != null && !((string)docControljson.Syncronized).Equals(""))
                {
                    propiedades.Add("Syncronized", (string)docControljson.Syncronized);
                }
                if (docControljson.Accesibility != null && !((string)docControljson.Accesibility).Equals(""))
                {
                    propiedades.Add("Accesibility", (string)docControljson.Accesibility);
                }
                if (docControljson.TimeStamp != null && !((string)docControljson.TimeStamp).Equals(""))
                {
                    propiedades.Add("TimeStamp", (string)docControljson.TimeStamp);
                }
                if (docControljson.Alias != null && !((string)docControljson.Alias).Equals(""))
                {
                    propiedades.Add("Alias", (string)docControljson.Alias);
                }
                if (docControljson.RFC != null && !((string)docControljson.RFC).Equals(""))
                {
                    propiedades.Add("RFC", (string)docControljson.RFC);
                }
                if (docControljson.CompanyPath != null && !((string)docControljson.CompanyPath).Equals(""))
                {
                    propiedades.Add("CompanyPath", (string)docControljson.CompanyPath);
                }
                // The directory row is written before the owners. If this call throws, the owners
                // update is skipped.
                sqlProvider.updateDatabaseDirectory(guidDSL, propiedades, connectionString);
                // Only a null Owners is skipped. Any non-null value, including an empty
                // collection, is passed on unchanged.
                if (docControljson.Owners != null)
                {
                    this.updateOwners(guidDSL, docControljson.Owners, connectionString);
                }
                LoggerMessage<RestoreSQLStorage>.loggerInfo(System.Reflection.MethodBase.GetCurrentMethod().Name, "Termina la actualización del directorio de empresas", this);
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the caller cannot tell whether the directory or
                // the owners were updated.
                LoggerMessage<RestoreSQLStorage>.loggerCritical(System.Reflection.MethodBase.GetCurrentMethod().Name, "Error al Actualizar el directorio de empresas - " + ex.Message, this);
            }
        }
        #endregion
    }
}
