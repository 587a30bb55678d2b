using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using ConfigurationManagement.AddConfigManager;
using ConfigurationManagement.Configuration;
using ConfigurationManagement.Configuration.KeyValueElement;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using SellaRix;
using SellaRix.Implement;

namespace ConfigurationManagement
{
    /// <summary>
    /// Configuración de un componente en el archivo &lt;componente&gt;.config junto al ejecutable
    /// (ConfigurationClient.config), a través de COMConfigManager. Las secciones y valores viajan como XML de Section.
    /// </summary>
    public class Config : IConfigurationManagement
    {
        private static string _path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        private static ICacheManager cache = CacheFactory.GetCacheManager(ConfigurationKey.CACHE_MANAGER);
        private COMConfigManager _config;
        private string _componentName;

        public Config(bool init)
        {
            if (init)
            {
                LockConfig.UnlockFiles();
            }
        }

        public void Load(string componentName)
        {
            _componentName = componentName;
            _config = new COMConfigManager(cache, Path.Combine(_path, componentName));
        }

        public string GetValues(string componentName, string sectionName)
        {
            return ConvertSectionToXMLString(ToSection(Manager(componentName).GetValues(sectionName).Values));
        }

        public string GetValueToString(string componentName, string sectionName, string keyName)
        {
            return Manager(componentName).GetValueToString(sectionName, keyName);
        }

        public string GetValue(string componentName, string sectionName, string keyName)
        {
            return ConvertSectionToXMLString(ToSection(Manager(componentName).GetValues(sectionName).Where(w => w.Key == keyName).Select(s => s.Value)));
        }

        public void Write(string componentName)
        {
            Manager(componentName).Write();
        }

        public void SetValues(string componentName, string sectionName, string values)
        {
            var list = new Dictionary<string, object>();
            foreach (SectionKeyObject keyObject in ConvertXMLStringToSection(values).KeyObject ?? new SectionKeyObject[0])
            {
                // AppSettings (SellaRix.AppSettingsManager) recibe entry; las demás secciones SectionKeyObject
                list.Add(keyObject.key, sectionName == ConfigurationKey.APPSETTINGS ? new entry { Key = keyObject.key, Value = keyObject.value } : (object)keyObject);
            }
            Manager(componentName).SetValues(sectionName, list);
        }

        public void Reload(string componentName)
        {
            Manager(componentName).Reload();
        }

        public string GetValidSections()
        {
            return string.Join(",", ConfigurationKey.VALIDSECTIONS.Select(w => Char.ToUpper(w[0]) + w.Substring(1)));
        }

        public void SetValue(string componentName, string sectionName, string keyName, string value)
        {
            Manager(componentName).SetValue(sectionName, keyName, value);
        }

        public string GetValidTypes()
        {
            return string.Join(",", ConfigurationKey.VALIDTYPES);
        }

        public List<string> GetAllSectionFromFile(string fileName)
        {
            return COMConfigManager.GetAllSectionFromFile(Path.Combine(_path, fileName));
        }

        public void SetSectionDescription(string fileName, string sectionName, string description)
        {
            COMConfigManager.SetSectionDescription(Path.Combine(_path, fileName), sectionName, description);
        }

        public static Section ConvertXMLStringToSection(string xml)
        {
            return (Section)new XmlSerializer(typeof(Section)).Deserialize(new StringReader(xml));
        }

        public static string ConvertSectionToXMLString(Section section)
        {
            StringWriterWithEncoding writer = new StringWriterWithEncoding(Encoding.UTF8);
            new XmlSerializer(typeof(Section)).Serialize(writer, section);
            return writer.ToString();
        }

        /// <summary>
        /// El administrador del componente; se carga en la primera llamada o al cambiar de componente.
        /// </summary>
        private COMConfigManager Manager(string componentName)
        {
            if (_config == null || _componentName != componentName)
            {
                Load(componentName);
            }
            return _config;
        }

        private static Section ToSection(IEnumerable<object> elements)
        {
            return new Section { KeyObject = elements.Select(ToKeyObject).ToArray() };
        }

        private static SectionKeyObject ToKeyObject(object element)
        {
            KeyValueEntryElement item = element as KeyValueEntryElement;
            if (item == null)
            {
                return new SectionKeyObject { key = ((KeyValueConfigurationElement)element).Key, value = ((KeyValueConfigurationElement)element).Value };
            }
            return new SectionKeyObject
            {
                key = item.Key,
                value = item.Value,
                enabled = item.Enabled.Equals("true", StringComparison.OrdinalIgnoreCase),
                type = item.Type,
                description = item.Description,
                options = item.Options,
                mask = item.Mask,
                tooltip = item.Tooltip,
                show_on = item.ShowOn
            };
        }
    }
}
