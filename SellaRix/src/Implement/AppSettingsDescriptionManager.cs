namespace SellaRix.Implement
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using SellaRix;

    #endregion

    public class AppSettingsDescriptionManager : ISectionManager
    {
        private SellaRix.AppSettingsDescriptionManager _appSettingsManager;

        private static string name = "appSettingsDescriptionManager";
        private static string sectionNode = "AppSettingsDescription";
        #region Properties

        public string Name
        {
            get
            {
                return Global.APPSETTINGSDESCRIPTION;
            }
            set { }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The load section.
        /// </summary>
        /// <param name="section">
        /// The section.
        /// </param>
        void ISectionManager.LoadSection(ISection section)
        {
            if (section != null && section.GetType().Name == typeof(SellaRix.AppSettingsDescriptionManager).Name)
            {
                this._appSettingsManager = (SellaRix.AppSettingsDescriptionManager)section;
                this._appSettingsManager.ValueList = this._appSettingsManager.ValueList != null
                                                         ? this._appSettingsManager.ValueList
                                                         : new Dictionary<string, object>();
            }
            else
            {
                this._appSettingsManager = new SellaRix.AppSettingsDescriptionManager();
                this._appSettingsManager.ValueList = new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// The get value.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        object ISectionManager.GetValue(string key)
        {
            var value =
                this._appSettingsManager.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault().Value;
            var res = string.Empty;

            if (value != null && value.GetType().Name == typeof(AppSettingsDescElement).Name)
            {
                res = ((AppSettingsDescElement)value).Value;
            }

            return res;
        }
        
        entry ISectionManager.GetEntryValue(string key)
        {
            var elementValue = this._appSettingsManager.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault().Value;
            var entry = new entry();

            if (elementValue != null && elementValue.GetType().Name == typeof(AppSettingsDescElement).Name)
            {
                entry.Key = ((AppSettingsDescElement)elementValue).Key;
                entry.Value = ((AppSettingsDescElement)elementValue).Value;
                entry.LockAttributes = ((ConfigurationElement)elementValue).LockAttributes.Count > 0 && ((ConfigurationElement)elementValue).LockAttributes.Contains("value") ? true : false;
                entry.LockItem = ((ConfigurationElement)elementValue).LockItem;
                entry.Description = ((AppSettingsDescElement)elementValue).Description;
            }
            return entry;
        }

        /// <summary>
        /// The set values.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        void ISectionManager.SetValues(Dictionary<string, object> values)
        {
            foreach (KeyValuePair<string, object> keyValuePair in values)
            {
                if (this._appSettingsManager.ValueList.ContainsKey(keyValuePair.Key))
                {
                    var LockAttributes = ((AppSettingsDescElement)this._appSettingsManager.ValueList[keyValuePair.Key])
                        .LockAttributes;

                    if (LockAttributes.Count <= 0 || !LockAttributes.Contains("value"))
                        ((AppSettingsDescElement)this._appSettingsManager.ValueList[keyValuePair.Key]).Value =
                     ((entry)keyValuePair.Value).Value;
                }
                else
                {
                    var element = new global::SellaRix.Implement.AppSettingsDescElement();
                    element.Key = keyValuePair.Key;
                    element.Value = ((entry)keyValuePair.Value).Value;
                    element.Description = ((entry)keyValuePair.Value).Description;
                    this._appSettingsManager.ValueList.Add(keyValuePair.Key, element);
                }
            }
        }

        void ISectionManager.SetValue(string keyName, string value)
        {
            ((ISectionManager)this).SetValues(new Dictionary<string, object> { { keyName, new entry { Key = keyName, Value = value } } });
        }

        void ISectionManager.ReloadFile(string fileName)
        {
            ((ISectionManager)this).LoadSectionFromFile(fileName);
        }

        public Dictionary<string, object> GetValues()
        {
            var res = new Dictionary<string, object>();

            try
            {
                foreach(KeyValuePair<string, object> keyValuePair in this._appSettingsManager.ValueList)
                {
                    if(keyValuePair.Value != null && keyValuePair.Value.GetType().Name == typeof(AppSettingsDescElement).Name &&!((AppSettingsDescElement)keyValuePair.Value).LockItem)
                    {
                        res.Add(((AppSettingsDescElement)keyValuePair.Value).Key, keyValuePair.Value);
                    }
                }
            }
            catch(Exception ex)
            {
                throw;
            }
            return res;
        }

        /// <summary>
        /// The load configuration from file.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        void ISectionManager.LoadSectionFromFile(string fileName)
        {
            this._appSettingsManager = new SellaRix.AppSettingsDescriptionManager();
            this._appSettingsManager.ValueList = new Dictionary<string, object>();
            var wResult = new Dictionary<string, object>();
            this._appSettingsManager.Name = typeof(SellaRix.AppSettingsDescriptionManager).Name;
            try
            {
                var map = new ExeConfigurationFileMap { ExeConfigFilename = fileName };
                var config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration( map, ConfigurationUserLevel.None);
                var objsection = this.ConvertXMLStringToSection(config.Sections[name].SectionInformation.GetRawXml());
                foreach (var setting in  objsection.AppSettingsDescription)
                {
                    var element = new AppSettingsDescElement();
                    element.Key = setting.key.ToString();
                    element.Value = setting.value.ToString().ToLower();
                    element.Description = setting.description;

                    wResult.Add(element.Key,element);
                }

            }
            catch (Exception ex)
            {
               
            }
            this._appSettingsManager.ValueList = wResult;
        }

        /// <summary>
        /// The write configuration to file.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        void ISectionManager.WriteSectionToFile(string fileName)
        {
            var map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            var _section = new appSettingsDescriptionManager();
            _section.AppSettingsDescription = new appSettingsDescriptionManagerAdd[_appSettingsManager.ValueList.Count];
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map,ConfigurationUserLevel.None);
            int i = 0;
            foreach (KeyValuePair<string, object> keyValuePair in this._appSettingsManager.ValueList)
            {
                //Se arma la seccion que se va a insertar
                var keynro = new decimal();
                Decimal.TryParse(((AppSettingsDescElement)keyValuePair.Value).Key, out keynro);
                var boolValue = false;
                bool.TryParse(((AppSettingsDescElement)keyValuePair.Value).Value, out boolValue);

                var setting = new appSettingsDescriptionManagerAdd() { key = keynro, value = boolValue, description =((AppSettingsDescElement)keyValuePair.Value).Description};
                _section.AppSettingsDescription[i] = setting;
                i++;
                
            }
            //Se actualiza la seccion del archivo
            config.Sections[name].SectionInformation.SetRawXml(ConvertSectionToXMLString(_section));
            config.Save();
        }


        /// <summary>
        /// The get value to string.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        string ISectionManager.GetValueToString(string key)
        {
            var keyValuePair =
                this._appSettingsManager.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault();
            var str = string.Empty;
            var element = keyValuePair.Value;
            if (element != null && element.GetType().Name == typeof(AppSettingsDescElement).Name)
            {
                str = ((AppSettingsDescElement)element).Value;
            }
        
            return str;
        }

        /// <summary>
        /// Converts a section to its XML string.
        /// </summary>
        /// <param name="section">
        /// The section.
        /// </param>
        public string ConvertSectionToXMLString(appSettingsDescriptionManager section)
        {
            XmlDocument update_xml = new XmlDocument();

            XmlElement root = update_xml.CreateElement(string.Empty, AppSettingsDescriptionManager.name, string.Empty);
            update_xml.AppendChild(root);
            XmlElement appSettingsElement = update_xml.CreateElement(string.Empty, AppSettingsDescriptionManager.sectionNode, string.Empty);
            root.AppendChild(appSettingsElement);
            foreach (var setting in section.AppSettingsDescription)
            {
                XmlElement add = update_xml.CreateElement(string.Empty, "add", string.Empty);
                add.SetAttribute("key", string.Empty, setting.key.ToString());
                add.SetAttribute("description", string.Empty, setting.description);
                add.SetAttribute("value", string.Empty, setting.value.ToString().ToLower());
            
                appSettingsElement.AppendChild(add);
            }
            
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
            using (StringWriter textWriter = new StringWriter())
            using (XmlWriter xmlWriter = XmlWriter.Create(textWriter, settings))
            {
                update_xml.Save(xmlWriter);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Convert an XML string to a section of configuration.
        /// </summary>
        /// <param name="xml">Entire XML string.</param>
        /// <returns>The section XML read.</returns>
        public appSettingsDescriptionManager ConvertXMLStringToSection(string xml)
        {
            var xmlSerializer = new XmlSerializer(typeof(appSettingsDescriptionManager));

            var _section = new appSettingsDescriptionManager();

            try
            {
                _section = (appSettingsDescriptionManager)xmlSerializer.Deserialize(new StringReader(xml));
            }
            catch (Exception ex)

            {
                Console.WriteLine(ex.StackTrace);
                return _section;
            }
            return _section;
        }

        #endregion
    }
}
