/*
 * Holds the string constants for configuration section names, key names and class names, plus two
 * static lookup tables that are filled on first use. getAssemblyFromSection maps a section name to
 * a "Namespace.Class,Assembly" string built from the constants. getSectionConfig maps a section
 * name to the config-file section that holds its data; for now only AppSettings maps to
 * appSettings. Both methods return an empty string for an unknown name. VALIDSECTIONS and
 * VALIDTYPES are public lists of the section names and value types that are accepted.
 */
using System.Collections.Generic;
using System.Linq;

namespace ConfigurationManagement.AddConfigManager
{
    public class ConfigurationKey
    {
        #region "SaciClient"
        /// <summary>
        /// These are key names read inside the SaciClient section; the section name itself is the
        /// SACICLIENT constant below.
        /// </summary>
        public const string SACICLIENT_SACI = "Saci";
        public const string SACICLIENT_USESSL = "UseSSL";
        public const string SACICLIENT_SACIPORT = "SaciPort";
        public const string SACICLIENT_SACISSLPORT = "SaciSSLPort";
        public const string SACICLIENT_SACIHTTPPORT = "SaciHttpPort";
        public const string SACICLIENT_SACIHTTPSSLPORT = "SaciHttpSSLPort";
        public const string SACICLIENT_SACIENDPOINT = "SaciEndPoint";
        public const string SACICLIENT_SACIENDPOINTSSL = "SaciEndPointSSL";
        #endregion "SaciClient"

        #region "AddViewer"
        public const string ADDVIEWER_ADDADMINUSER = "AddAdminUser";
        public const string ADDVIEWER_ADDADMINUSERPSWD = "AddAdminUserPswd";
        public const string ADDVIEWER_APPUSER = "AppUser";
        public const string ADDVIEWER_APPUSERPSWD = "AppUserPswd";
        public const string ADDVIEWER_ADDADMINUSERPSWD_VALUE = "";
        public const string ADDVIEWER_APPUSERPSWD_VALUE = "<APP_USER_PASSWORD>";
        #endregion "AddViewer"

        #region "ServidorBDDComercial"
        /// <summary>
        /// These are key names inside the ServidorBDDComercial section; the matching lookup key is
        /// SERVIDORBDDCOMERCIAL.
        /// </summary>
        public const string SBDD_PROVIDER = "provider";
        public const string SBDD_SERVIDOR = "servidor";
        public const string SBDD_INSTANCIA = "instancia";
        public const string SBDD_USUARIO = "usuario";
        public const string SBDD_PASSWORD = "password";
        public const string SBDD_PASSWORD_ENCRYPTED = "password$";
        public const string SBDD_ENCRIPTADO = "encriptado";
        public const string SBDD_READCONFIGURATION = "ReadConfiguration";
        #endregion "ServidorBDDComercial"

        #region "ManagementConfiguration"
        public const string INTALACION_LOCAL = "Local";
        public const string INTALACION_SERVIDOR = "Servidor";
        public const string INTALACION_TERMINAL = "Terminal";
        public const string MCONFIGURATION_VERSION = "version";
        public const string MCONFIGURATION_INSTALLATIONTYPE = "InstallationType";
        #endregion "ManagementConfiguration"

        #region "Constantes comunes"
        /// <summary>
        /// The leading comma here and the trailing dot on the private prefixes let plain
        /// concatenation produce the "Namespace.Class,Assembly" form of an assembly-qualified type
        /// name.
        /// </summary>
        public const string SELLARIX_DLL = ",SellaRix";
        public const string CONFIGURATIONMANAGEMENT_DLL = ",ConfigurationManagement";
        private const string SELLARIX_ASSEMBLY = "SellaRix.";
        private const string CONFIGURATION_ASSEMBLY = "ConfigurationManagement.";

        public const string CACHE_MANAGER = "CacheManager";
        public const string APPSETTINGS = "AppSettings";
        /// <summary>
        /// This lowercase form is the one listed in VALIDSECTIONS and returned by getSectionConfig,
        /// while both lookup tables are keyed on APPSETTINGS; keys are compared case-sensitively,
        /// so "appSettings" finds no entry in either table.
        /// </summary>
        public const string APPSETTINGS_SECTION = "appSettings";
        public const string SACICLIENT = "SaciClient";
        public const string ADDVIEWER = "AddViewer";
        public const string SERVIDORBDDCOMERCIAL = "ServidorBDDComercial";
        public const string MANAGEMENTCONFIGURATION = "ManagementConfiguration";

        //Clases de ManagementConfiguration.
        //Corresponde a los nombres de las clases donde tenemos los
        // metodos para la recuperquin del objeto a partir del nombre del componente
        public const string APPSETTINGS_ASSEMBLY = SELLARIX_ASSEMBLY + APPSETTINGS + SELLARIX_DLL;
        /// <summary>
        /// This evaluates to "ConfigurationManagement.SaciClient,ConfigurationManagement"; the next
        /// three follow the same pattern with their own section names.
        /// </summary>
        public const string SACICLIENT_ASSEMBLY = CONFIGURATION_ASSEMBLY + SACICLIENT + CONFIGURATIONMANAGEMENT_DLL;
        public const string ADDVIEWER_ASSEMBLY = CONFIGURATION_ASSEMBLY + ADDVIEWER + CONFIGURATIONMANAGEMENT_DLL;
        public const string MANAGEMENTCONFIGURATION_ASSEMBLY = CONFIGURATION_ASSEMBLY + MANAGEMENTCONFIGURATION + CONFIGURATIONMANAGEMENT_DLL;
        public const string SERVIDORBDDCOMERCIAL_ASSEMBLY = CONFIGURATION_ASSEMBLY + SERVIDORBDDCOMERCIAL + CONFIGURATIONMANAGEMENT_DLL;

        /// <summary>
        /// The list is public, static and mutable, so every caller shares it and any change made
        /// through it.
        /// </summary>
        public static List<string> VALIDSECTIONS = new List<string>()
            {
                APPSETTINGS_SECTION,
                SACICLIENT,
                ADDVIEWER,
                MANAGEMENTCONFIGURATION,
                SERVIDORBDDCOMERCIAL
            };

        public static List<string> VALIDTYPES = new List<string>()
            {
                "integer",
                "text",
                "password",
                "combo",
                "bool"
            };

        /// <summary>
        /// Both tables are static and start empty; each is filled by its load method the first time
        /// its getter finds it empty.
        /// </summary>
        private static Dictionary<string, string> sectionNameConfig = new Dictionary<string, string>();
        private static Dictionary<string, string> sectionAssembly = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run only on an empty table;
        /// getAssemblyFromSection keeps that rule with its Count check.
        /// </summary>
        private static void loadSectionsAssembly()
        {
            sectionAssembly.Add(APPSETTINGS, APPSETTINGS_ASSEMBLY);
            sectionAssembly.Add(SACICLIENT, SACICLIENT_ASSEMBLY);
            sectionAssembly.Add(ADDVIEWER, ADDVIEWER_ASSEMBLY);
            sectionAssembly.Add(MANAGEMENTCONFIGURATION, MANAGEMENTCONFIGURATION_ASSEMBLY);
            sectionAssembly.Add(SERVIDORBDDCOMERCIAL, SERVIDORBDDCOMERCIAL_ASSEMBLY);
        }

        /// <summary>
        /// For example, "SaciClient" returns the SACICLIENT_ASSEMBLY string and "Unknown" returns
        /// "". A null name makes ContainsKey throw ArgumentNullException.
        /// </summary>
        public static string getAssemblyFromSection(string sectionName)
        {
            string result = "";
            if (sectionAssembly.Count == 0)
            {
                loadSectionsAssembly();
            }
            if (sectionAssembly.ContainsKey(sectionName))
            {
                // ContainsKey has already confirmed the key, so the scan always finds a match and
                // gives the same value as sectionAssembly[sectionName].
                result = sectionAssembly.Where(w => w.Key == sectionName).FirstOrDefault().Value;
            }
            return result;
        }

        /// <summary>
        /// Only AppSettings gets an entry here, so getSectionConfig returns "" for every other
        /// section.
        /// </summary>
        private static void loadSectionsConfig()
        {
            sectionNameConfig.Add(APPSETTINGS, APPSETTINGS_SECTION);
        }

        /// <summary>
        /// Devuelve la seccion en la que se encontraran los datos de la seccion segun el App.config
        /// Para en un futuro poder dar flexibilidad a AppSettings
        /// </summary>
        public static string getSectionConfig(string sectionName)
        {
            string result = "";
            // The table is filled lazily here on the first call.
            if (sectionNameConfig.Count == 0)
            {
                loadSectionsConfig();
            }

            if (sectionNameConfig.ContainsKey(sectionName))
            {
                // For example, "AppSettings" yields "appSettings", while "SaciClient" skips this
                // branch and returns "".
                result = sectionNameConfig.Where(w => w.Key == sectionName).FirstOrDefault().Value;
            }
            return result;
        }
        #endregion "Constantes comunes"
    }
}
