/*
 * Two private helpers that feed a company restore: one writes each owner of a company through the
 * SQLProvider singleton, and the other picks a database name out of a JSON list of backup
 * descriptors. They share no state with each other. Owner failures are logged and the loop
 * continues, while the name lookup narrows its match step by step and returns null on any error.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DSLCommon.ErrorHandling;
using RestoreStorage.Database;

namespace RestoreStorage
{
    public partial class RestoreSQLStorage
    {

        /// <summary>
        /// Insertar el o lo(s) propietario(s) de la empresa
        /// </summary>
        /// <param name="guidCompany"></param>
        /// <param name="listOwners"></param>
        /// <param name="connStr"></param>
        private void updateOwners(string guidCompany, dynamic listOwners, string connStr)
        {
            SQLProvider instance = SQLProvider.Instance;

            // The dynamic list is turned into a list of dynamic items so that fields can be read
            // by name; a missing field makes the string casts below throw, and nothing in this
            // method catches that.
            var owners = ((IEnumerable)listOwners).Cast<dynamic>().ToList();

            if (owners.Count == 0)
            {
                return;
            }

            foreach (var owner in owners)
            {
                // A failed update is only logged; the remaining owners are still written and the
                // caller gets no result.
                if (!instance.updateOwner(guidCompany, (string)owner.guidOwner, (string)owner.applicationType, (string)owner.memberType, (string)owner.read, (string)owner.write, connStr))
                {
                    LoggerMessage<RestoreSQLStorage>.loggerError(MethodBase.GetCurrentMethod().Name,
                        "Error al insertar el owner de la empresa", this);
                }
            }
        }


        /// <summary>
        /// Busca el nombre de la base de datos
        /// </summary>
        private String findDB(dynamic docJson, String storageType, String dataType, String backupType)
        {
            String logMessage = String.Empty;
            try
            {
                LoggerMessage<RestoreSQLStorage>.loggerInfo(MethodBase.GetCurrentMethod().Name,
                    "Determina los nombre de las bases de datos", this); 
                
                // Only the record side is lowercased, so the arguments must already be lowercase:
                // passing "Full" never matches a record whose backupType is "full".
                String storageName = ((IEnumerable)docJson)
                    .Cast<dynamic>()
                    .Where(p => ((String) p.storageType).ToLower().Equals(storageType)
                        && ((String)p.dataType).ToLower().Equals(dataType)
                        && ((String)p.backupType).ToLower().Equals(backupType)
                        ).Select(p => ((String) p.backup).ToLower())
                    .FirstOrDefault();
                // The first fallback drops storageType and matches on dataType and backupType
                // only.
                if (storageName == null)
                {
                    storageName = ((IEnumerable) docJson)
                        .Cast<dynamic>()
                        .Where(p => ((String) p.dataType).ToLower().Equals(dataType)
                                    && ((String) p.backupType).ToLower().Equals(backupType)
                        ).Select(p => ((String) p.backup).ToLower())
                        .FirstOrDefault();
                }
                // The last fallback matches backupType alone; in each step, the first record in
                // list order wins.
                if (storageName == null)
                {
                    storageName = ((IEnumerable)docJson)
                        .Cast<dynamic>()
                        .Where(p => ((String)p.backupType).ToLower().Equals(backupType)
                        ).Select(p => ((String)p.backup).ToLower())
                        .FirstOrDefault();
                }
                // For example, "clientes.bak" becomes "clientes"; a null name stays null.
                storageName = storageName?.Replace(".bak", "");
                logMessage = String.Format("El nombre de la base de datos de tipo {0} es {1}",
                    storageType, storageName);
                LoggerMessage<RestoreSQLStorage>.loggerVerbose(MethodBase.GetCurrentMethod().Name,
                    logMessage, this);
                return storageName;
            }
            catch (Exception ex)
            {
                // Any exception, such as a record with a missing field, gives null, the same
                // result as finding no match.
                logMessage = String.Format("Error al buscar el nombre de la base de datos: {0}",
                    ex.Message);
                LoggerMessage<RestoreSQLStorage>.loggerCritical(MethodBase.GetCurrentMethod().Name,
                    logMessage, this);
                return null;
            }

        }
    }
}
