using ConfigurationManagement.Configuration.KeyValueSections;
using ConfigurationManagement.Configuration.KeyValueElement;
using Microsoft.Win32;
using SellaRix.Implement;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Utils;
using System.Reflection;
using ConfigurationManager = System.Configuration.ConfigurationManager;

namespace ConfigurationManagement.AddConfigManager {
    public class ConfigFileManager {
        public static string LOG_FILE_NAME = "ConfigurationClient.log";
        public static string CONFIGURATION_FILE = "ConfigurationClient.config";
        public static string CONFIGURATION_FILE_WE = "ConfigurationClient";
        public static string INI_FILE_NAME = "ConfigurationClient.ini";
        public static string CAC_INI_FILE_NAME = "CAC.ini";
        public static string TEMPLATE_FILENAME = "ConfigurationTemplate.xml";
        public static string LOCALHOST = "localhost";
        public static string LOCALHOST_IP = "127.0.0.1";
        public static string INI_SECTION_CLIENT = "SaciClient";
        public static string INI_SECTION_CONFIG = "ManagementConfiguration";
        public static string INI_SECTION_SERVIDOR_BDD_COMERCIAL = "SERVIDORBD";
        private static string CONFIGURATION_ELEMENT = "configuration";
        private static string ASSEMBLY_PATH = "";
        public static List<string> INI_SECTIONS = new List<string>{
            INI_SECTION_CLIENT,
            INI_SECTION_CONFIG
        };
        protected Dictionary<string, string> sectionDescription;
        protected Dictionary<string, Dictionary<string, templateSectionEntry>> templateValues;
        protected Config configurator;

        public ConfigFileManager(string AssemblyPath, Config config) {
            ASSEMBLY_PATH = AssemblyPath;
            this.configurator = config;
            this.templateValues = new Dictionary<string, Dictionary<string, templateSectionEntry>>();
            this.sectionDescription = new Dictionary<string, string>();
        }

        public void ApplyConfiguration() {
            if(!File.Exists(Path.Combine(ASSEMBLY_PATH, CONFIGURATION_FILE))) {
                this.CreateConfigurationFile();
            }else {
                this.UpdateConfigurationFile();
            }
            LogFileManager.closeLogFile();
        }

        private void AddViewerPostConfiguration() {
            if(this.configurator != null) {
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "AddViewer", "AddAdminUserPswd", "");
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "AddViewer", "AppUserPswd", "APP_USER_PASSWORD_PLACEHOLDER");
                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se actualizó la información de la seccíón AppViewer");
            }
        }

        private void CreateConfigurationFile() {
            Dictionary<string,string> loadedValues = this.LoadValuesFromIni();
            XmlDocument myDocument = new XmlDocument();
            XmlDeclaration headerDeclaration = myDocument.CreateXmlDeclaration("1.0", "utf-8", null);
            myDocument.InsertBefore(headerDeclaration, myDocument.DocumentElement);
            XmlNode configurationNode = myDocument.CreateNode(XmlNodeType.Element, CONFIGURATION_ELEMENT, "");
            myDocument.AppendChild(configurationNode);
            myDocument.Save(Path.Combine(ASSEMBLY_PATH, ConfigFileManager.CONFIGURATION_FILE));
            LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se creó el archivo de configuración: " + CONFIGURATION_FILE);
            this.LoadConfigTemplate();
            foreach(KeyValuePair<string, Dictionary<string, templateSectionEntry>> section in this.templateValues) {
                if((loadedValues != null) && INI_SECTIONS.Contains(section.Key)) {
                    foreach(KeyValuePair<string, templateSectionEntry> entry in section.Value) {
                        if(loadedValues.ContainsKey(entry.Key)) {
                            if(!loadedValues.Where(w => w.Key == entry.Key).First().Value.Equals("")){
                                entry.Value.value = loadedValues.Where(w => w.Key == entry.Key).First().Value;
                            }
                        }
                    }
                }
                this.createSection(section.Key, section.Value);
            }
            this.SaciClientPostConfiguration();
            this.AddViewerPostConfiguration();
            this.ManagementPostConfiguration();
            this.ServidorBDDComercialPostConfiguration();
            this.SetVersionConfiguration();
        }

        private void createSection(string sectionName, Dictionary<string, templateSectionEntry> values) {
            System.Configuration.Configuration xmlConfigurator = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = Path.Combine(ASSEMBLY_PATH, CONFIGURATION_FILE) }, ConfigurationUserLevel.None);
            KeyValueConfigurationSection sectionClass = this.GetSectionClass(sectionName);
            string desc = this.sectionDescription.Where(w => w.Key == sectionName).First().Value;
            sectionClass.Description = desc;
            foreach(KeyValuePair<string, templateSectionEntry> entry in values) {
                KeyValueEntryElement element = new KeyValueEntryElement();
                element.Key = entry.Key;
                element.Value = entry.Value.value;
                element.Enabled = entry.Value.enabled.ToString().ToLower();
                element.Type = entry.Value.type;
                element.Description = entry.Value.description;
                element.Options = entry.Value.options;
                element.Mask = entry.Value.mask;
                element.Tooltip = entry.Value.tooltip;
                element.ShowOn = entry.Value.show_on;
                sectionClass.ConfigurationSection.Add(element);
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se agrega la entrada " + entry.Key + " para la sección " + sectionName);
            }
            xmlConfigurator.Sections.Add(sectionName, (ConfigurationSection)sectionClass);
            xmlConfigurator.Sections.Get(sectionName).SectionInformation.Type = sectionClass.GetType().FullName + ", ConfigurationManagement";
            xmlConfigurator.Save();
            LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se creó la sección " + sectionName);
        }

        private string createSectionEntryXML(templateSectionEntry key, bool newData) {
            XmlSerializer mySerializer = new XmlSerializer(typeof(Section));
            // To write to a string
            StringWriterWithEncoding writer = new StringWriterWithEncoding(Encoding.UTF8);

            Section mySection = new Section();
            mySection.KeyObject = new SectionKeyObject[1];
            mySection.KeyObject[0] = new SectionKeyObject();

            if(newData) {
                mySection.KeyObject[0].key = key.name;
                mySection.KeyObject[0].value = key.value;
                mySection.KeyObject[0].enabled = key.enabled;
                mySection.KeyObject[0].type = key.type;
                mySection.KeyObject[0].description = key.description;
                mySection.KeyObject[0].options = key.options;
                mySection.KeyObject[0].mask = key.mask;
                mySection.KeyObject[0].tooltip = key.tooltip;
            }else {
                mySection.KeyObject[0].key = key.name;
                mySection.KeyObject[0].value = key.value;
                mySection.KeyObject[0].enabled = key.enabled;
                mySection.KeyObject[0].type = key.type == null?"":key.type;
                mySection.KeyObject[0].description = key.description == null?"":key.description;
                mySection.KeyObject[0].options = key.options == null?"":key.options;
                mySection.KeyObject[0].mask = key.mask == null?"":key.mask;
                mySection.KeyObject[0].tooltip = key.tooltip == null?"":key.tooltip;
            }
            mySection.KeyObject[0].show_on = key.show_on == null?"":key.show_on;

            mySerializer.Serialize(writer, mySection);

            return writer.ToString();
        }

        private KeyValueConfigurationSection GetSectionClass(string sectionName) {
            string sectionClassAssembly = ConfigurationKey.getAssemblyFromSection(sectionName);
            ISection sectionImplementer = (ISection)Activator.CreateInstance(Type.GetType(sectionClassAssembly));
            KeyValueConfigurationSection section = (KeyValueConfigurationSection)Activator.CreateInstance(sectionImplementer.GetConfigurationSection());
            return section;
        }

        private Dictionary<string, SectionKeyObject> GetSectionFromConfigFile(string sectionName) {
            Section resultSection = null;
            Dictionary<string, SectionKeyObject> result = new Dictionary<string, SectionKeyObject>();
            try {
                resultSection = Config.ConvertXMLStringToSection(this.configurator.GetValues(CONFIGURATION_FILE_WE, sectionName));
            }catch(InvalidOperationException e) {
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al obtener los datos de la sección "+ sectionName +" del archivo de configuración\n" + e.Message);
                throw;
            }
            if(resultSection != null && resultSection.KeyObject != null && resultSection.KeyObject.Length > 0) {
                for(int i = 0; i < resultSection.KeyObject.Length; i++) {
                    result.Add(resultSection.KeyObject[i].key, resultSection.KeyObject[i]);
                }
            }

            return result;
        }

        private void LoadConfigTemplate() {
            XmlSerializer serializer = new XmlSerializer(typeof(template));
            template configTemplate = null;
            Dictionary<string, templateSectionEntry> sectionEntries = null;
            try {
                using(StreamReader reader = new StreamReader(Path.Combine(ASSEMBLY_PATH, TEMPLATE_FILENAME))) {
                    configTemplate = (template)serializer.Deserialize(reader);
                }
            }catch(InvalidOperationException e) {
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al obtener los datos del template de configuración: " + TEMPLATE_FILENAME +"\n" + e.Message);
                throw;
            }
            foreach(templateSection section in configTemplate.section) {
                //Added the properties of each section
                sectionEntries = new Dictionary<string, templateSectionEntry>();
                foreach(templateSectionEntry templateEntry in section.entry) {
                    sectionEntries.Add(templateEntry.name, templateEntry);
                }
                this.sectionDescription.Add(section.name, section.description);
                this.templateValues.Add(section.name, sectionEntries);
            }
        }

        private Dictionary<string, string> LoadValuesFromIni() {
            Dictionary<string, string> values = null;

            if(File.Exists(Path.Combine(ASSEMBLY_PATH, INI_FILE_NAME))) {
                IniFilesManager ini = new IniFilesManager(Path.Combine(ASSEMBLY_PATH, INI_FILE_NAME));
                values = new Dictionary<string, string>();
                try {
                    //CLIENTE SACI
                    if(ini.IniReadValue(INI_SECTION_CLIENT, "Saci").Equals(LOCALHOST)) {
                        values.Add("Saci", LOCALHOST_IP);
                    }else {
                        values.Add("Saci", ini.IniReadValue(INI_SECTION_CLIENT, "Saci"));
                    }
                    values.Add("UseSSL", ini.IniReadValue(INI_SECTION_CLIENT, "UseSSL"));
                    values.Add("SaciPort", ini.IniReadValue(INI_SECTION_CLIENT, "SaciPort"));
                    values.Add("SaciSSLPort", ini.IniReadValue(INI_SECTION_CLIENT, "SaciSSLPort"));
                    values.Add("SaciHttpPort", ini.IniReadValue(INI_SECTION_CLIENT, "SaciHttpPort"));
                    values.Add("SaciHttpSSLPort", ini.IniReadValue(INI_SECTION_CLIENT, "SaciHttpSSLPort"));
                    values.Add("InstallationType", ini.IniReadValue(INI_SECTION_CONFIG, "InstallationType"));
                }
                catch(Exception e) {
                    LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al obtener los datos de " + INI_FILE_NAME +"\n" + e.Message);
                    return values;
                }
            }
            LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se obtuvieron los datos del archivo " + INI_FILE_NAME + " con los datos de configuración");
            return values;
        }

        private void SaciClientPostConfiguration() {
            if(this.configurator != null) {
                string ipAddress = this.configurator.GetValueToString(CONFIGURATION_FILE_WE, "SaciClient", "Saci");
                string port = this.configurator.GetValueToString(CONFIGURATION_FILE_WE, "SaciClient", "SaciPort");
                string sslPort = this.configurator.GetValueToString(CONFIGURATION_FILE_WE, "SaciClient", "SaciSSLPort");

                string configurationEndPoint = "http://" + ipAddress + ":" + port + "/saci/";
                string configurationEndPointSSL = "https://" + ipAddress + ":" + sslPort + "/saci/";
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "SaciClient", "SaciEndPoint", configurationEndPoint);
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "SaciClient", "SaciEndPointSSL", configurationEndPointSSL);
                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se establecieron los valores de endpoint y endpointssl");
            }
        }

        private void UpdatePostConfiguration() {
            this.SetVersionConfiguration();
        }

        private void ManagementPostConfiguration() {
            if(this.configurator != null) {
                string entryXml = this.configurator.GetValue(CONFIGURATION_FILE_WE, "ManagementConfiguration", "InstallationType");
                Section section = Config.ConvertXMLStringToSection(entryXml);
                try {
                    section.KeyObject[0].enabled = false;
                } catch(Exception e) {
                    LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al cambiar el atributo enabled de InstallationType " + e.Message);
                    return;
                }
                this.configurator.SetValues(CONFIGURATION_FILE_WE, "ManagementConfiguration", Config.ConvertSectionToXMLString(section));

                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se establece como deshabilitado el atributo InstallationType");
            }
        }

        private void SetVersionConfiguration() {
            if(this.configurator != null) {
                string entryXml = this.configurator.GetValue(CONFIGURATION_FILE_WE, "ManagementConfiguration", "version");
                Section section = Config.ConvertXMLStringToSection(entryXml);
                try {
                    section.KeyObject[0].value = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }catch(Exception e) {
                    LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al establecer la versión del archivo de configuración: " + e.Message);
                    return;
                }
                section.KeyObject[0].enabled = false;
                section.KeyObject[0].description = "";
                section.KeyObject[0].type = "";
                this.configurator.SetValues(CONFIGURATION_FILE_WE, "ManagementConfiguration", Config.ConvertSectionToXMLString(section));

                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se establece la versión del archivo de configuración");
            }
        }

        private void ServidorBDDComercialPostConfiguration() {
            if(this.configurator != null) {
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "encriptado", "false");
                this.configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "ReadConfiguration", "true");
                this.ReadBDDComercialFromCacIni();
                string entryXml = this.configurator.GetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "encriptado");
                Section section = Config.ConvertXMLStringToSection(entryXml);
                section.KeyObject[0].enabled = false;
                this.configurator.SetValues(CONFIGURATION_FILE_WE, "ServidorBDDComercial", Config.ConvertSectionToXMLString(section));
                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
            }
        }

        private void ReadBDDComercialFromCacIni() {
            //Try to search for CAC.ini in the current directory
            string currentDir = System.IO.Directory.GetCurrentDirectory();
            Dictionary<string, string> BDComercialValues = null;
            if(!File.Exists(Path.Combine(currentDir, CAC_INI_FILE_NAME))) {
                //Try to find path from 32-bit registers
                currentDir = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Computación en Acción, SA CV\\CONTPAQ I COMERCIAL", "DIRECTORIOBASE", "");
                if(currentDir == null || currentDir.Equals("")) {
                    //Try to find path from 64-bit registers
                    currentDir = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Computación en Acción, SA CV\\CONTPAQ I COMERCIAL", "DIRECTORIOBASE", "");
                    if(currentDir == null || currentDir.Equals("")) {
                        return;
                    }
                }
            }
            if(File.Exists(Path.Combine(currentDir, CAC_INI_FILE_NAME)) && configurator.GetValueToString(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "ReadConfiguration").Equals("true")) {
                IniFilesManager ini = new IniFilesManager(Path.Combine(currentDir, CAC_INI_FILE_NAME));
                BDComercialValues = new Dictionary<string, string>();
                BDComercialValues.Add("provider", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "provider"));
                //Servidor Comercial
                if(ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "servidor").Equals(LOCALHOST)) {
                    BDComercialValues.Add("servidor", LOCALHOST_IP);
                }else {
                    BDComercialValues.Add("servidor", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "servidor"));
                }
                BDComercialValues.Add("instancia", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "instancia"));
                BDComercialValues.Add("usuario", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "usuario"));

                //Password de servidor comercial encriptada y sin encriptar
                if(!ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password").Equals("")) {
                    BDComercialValues.Add("password", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password"));
                    ini.IniWriteValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password", "");
                    configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "encriptado", "false");
                }else if(!ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password$").Equals("")) {
                    BDComercialValues.Add("password", ini.IniReadValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password$"));
                    ini.IniWriteValue(INI_SECTION_SERVIDOR_BDD_COMERCIAL, "password$", "");
                    configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "encriptado", "true");
                }
                //Establece las credenciales para la base de datos
                foreach(KeyValuePair<string, string> BDCValues in BDComercialValues) {
                    configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", BDCValues.Key, BDCValues.Value);
                }
                configurator.SetValue(CONFIGURATION_FILE_WE, "ServidorBDDComercial", "ReadConfiguration", "false");

                this.configurator.Write(CONFIGURATION_FILE_WE);
                this.configurator.Load(CONFIGURATION_FILE_WE);
            }
        }

        private void UpdateConfigurationFile() {
            string fileVersion = configurator.GetValueToString(CONFIGURATION_FILE_WE, "ManagementConfiguration", "version");
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Version currentVersion;
            bool outdated = Version.TryParse(fileVersion, out currentVersion)
                ? currentVersion < Assembly.GetExecutingAssembly().GetName().Version
                : fileVersion.CompareTo(version) < 0;
            if(outdated) {
                this.UpdateAll();
                this.UpdatePostConfiguration();
            }
            this.ReadBDDComercialFromCacIni();
        }

        /// <summary>
        /// Updates all the sections and their new or deleted configuration values
        /// </summary>
        private void UpdateAll() {
            Dictionary<string, SectionKeyObject> currentEntries = null;
            //1. Analizar sección por sección del template
                //1.1 Verificar si la sección existe
                    //1.1.1. Cuando la sección no existe en la configuración actual es añadida a ConfigurationClient.config
                //1.2 Verificar si cada entry existe de la sección actual
                    //1.2.1 En caso de que no exista: Añadir a la actual
                    //1.2.2 En caso de que exista: Actualizar el valor con lo que tiene el del template
            List<string> sectionNames = configurator.GetAllSectionFromFile(Path.Combine(ASSEMBLY_PATH, CONFIGURATION_FILE));
            this.LoadConfigTemplate();
            Dictionary<string, string> loadedValues = this.LoadValuesFromIni();
            foreach(KeyValuePair<string, Dictionary<string, templateSectionEntry>> configSection in this.templateValues) {
                if(sectionNames.Contains(configSection.Key)) {
                    string desc = this.sectionDescription.Where(w => w.Key == configSection.Key).First().Value;
                    this.configurator.SetSectionDescription(CONFIGURATION_FILE, configSection.Key, desc);
                    currentEntries = this.GetSectionFromConfigFile(configSection.Key);
                    foreach(KeyValuePair<string, templateSectionEntry> entryValue in configSection.Value) {
                        if(!currentEntries.ContainsKey(entryValue.Key)) {
                            if(loadedValues != null && loadedValues.ContainsKey(entryValue.Key)) {
                                if(!loadedValues.Where(w => w.Key == entryValue.Key).First().Value.Equals("")) {
                                    entryValue.Value.value = loadedValues.Where(w => w.Key == entryValue.Key).First().Value;
                                }
                            }
                            this.configurator.SetValues(CONFIGURATION_FILE_WE, configSection.Key, this.createSectionEntryXML(entryValue.Value, true));
                            LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se agrega la entrada " + entryValue.Key + " para la sección " + configSection.Key);
                        }else {
                            if(entryValue.Value.updateSpecified) {
                                this.configurator.SetValues(CONFIGURATION_FILE_WE, configSection.Key, this.createSectionEntryXML(entryValue.Value, false));
                                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se actualiza la entrada " + entryValue.Key + " para la sección " + configSection.Key);
                            }else {
                                this.UpdateEntry(configSection.Key, entryValue.Value);
                            }
                        }
                    }
                    LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se actualizó la sección " + configSection.Key);
                }else {
                    this.createSection(configSection.Key, configSection.Value);
                }
            }
        }

        private void UpdateEntry(string sectionName, templateSectionEntry entry) {
            try {
                string entryString = this.configurator.GetValue(CONFIGURATION_FILE_WE, sectionName, entry.name);
                var entrySection = Config.ConvertXMLStringToSection(entryString);
                entrySection.KeyObject[0].enabled = entry.enabled;
                entrySection.KeyObject[0].type = entry.type == null?"":entry.type;
                entrySection.KeyObject[0].description = entry.description == null?"":entry.description;
                entrySection.KeyObject[0].options = entry.options == null?"":entry.options;
                entrySection.KeyObject[0].mask = entry.mask == null?"":entry.mask;
                entrySection.KeyObject[0].tooltip = entry.tooltip == null?"":entry.tooltip;
                entrySection.KeyObject[0].show_on = entry.show_on == null?"":entry.show_on;
                this.configurator.SetValues(CONFIGURATION_FILE_WE, sectionName, Config.ConvertSectionToXMLString(entrySection));
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Se actualiza la entrada " + entry.name);
            }catch(Exception) {
                LogFileManager.WriteIntoLogFile(Path.Combine(ASSEMBLY_PATH, LOG_FILE_NAME), "Error al actualizar la llave " + entry.name);
            }
        }
    }
}
