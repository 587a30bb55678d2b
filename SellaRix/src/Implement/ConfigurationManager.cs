using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using SellaRix.Entities;


namespace SellaRix.Implement
{
    /// <summary>
    /// Clase encargada de Administrar las configuraciones de todos los componentes
    /// </summary>
    public class ConfigurationManager
    {

        /// <summary>
        /// Variable que administra el Cache de Configuraciones
        /// </summary>
        public static ICacheManager cache = CacheFactory.GetCacheManager(Global.CACHE_MANAGER);
        
        /// <summary>
        /// Definición de Variable que contiene las configuraciones
        /// </summary>
        private ComponentConfiguration _configurationManager;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        public ConfigurationManager()
        {
                
        }

        /// <summary>
        /// Constructor de la clase, solicita el nombre del componente que se desea Administrar,
        /// se genera la carga de configuraciones de este componente.
        /// </summary>
        /// <param name="name"></param>
        public ConfigurationManager(String name)
        {
            _configurationManager = new ComponentConfiguration();
            _configurationManager.Name = name;
            Init();
        }

        /// <summary>
        /// Obtiene todos los valores de la sección indicada
        /// </summary>
        /// <param name="sectionName">Sección que se desea obtener sus valores</param>
        /// <returns>Llaves y valores de la Sección que solicita</returns>
        public Dictionary<String, object> GetValues(string sectionName)
        {
            Dictionary<String, object> dictionary = new Dictionary<string, object>();
            var sectionManagers = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (sectionManagers.Count() > 0)
            {
                dictionary = sectionManagers.First().GetValues();
            }
         
            return dictionary;
        }
        /// <summary>
        /// Obtiene un valor de determinada llave en una sección específica
        /// </summary>
        /// <param name="sectionName">Sección que se encuentra la llave</param>
        /// <param name="keyName">Llave que contiene el valor</param>
        /// <returns>Valor de respuesta</returns>
        public object GetValue(string sectionName, string keyName)
        {
            object result = null;
            var sectionManagers = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (sectionManagers.Count() > 0)
            {
                result = sectionManagers.First().GetValue(keyName);
            }
            return result;
        }


        /// <summary>
        /// Obtiene el entry completo de una key en particular y seccion indicada
        /// </summary>
        /// <param name="sectionName"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public entry GetEntryValue(string sectionName, string keyName)
        {
            entry result = new entry();
            var sectionManagers = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (sectionManagers.Count() > 0)
            {
                result = sectionManagers.First().GetEntryValue(keyName);
            }
            return result;
        }
        /// <summary>
        /// Obtiene el valor de la llave indicada en un string
        /// </summary>
        /// <param name="sectionName">Sección que se encuentra la llave</param>
        /// <param name="key">Llave que contiene el valor</param>
        /// <returns>Valor de respuesta en string</returns>
        public string GetValueToString(string sectionName, string key)
        {
            string result = string.Empty;
            var sectionManagers = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (sectionManagers.Count() > 0)
            {
                result = sectionManagers.First().GetValueToString(key);
            }
            return result;
        }

        /// <summary>
        /// Define los valores de una sección en memoria
        /// </summary>
        /// <param name="sectionName">Sección que se desea</param>
        /// <param name="values">Valores a configurar para la sección</param>
        public void SetValues(string sectionName, Dictionary<string, object> values)
        {
            var sectionManagers = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (sectionManagers.Count() > 0)
            {
                sectionManagers.First().SetValues(values);
            }
        }

        /// <summary>
        /// Se escribe las configurarciones realziadas en memoria a el archivo
        /// </summary>
        public void Write()
        {
            if (LockConfig.ExistLockFile(_configurationManager.Name))
            {
                //Existen modificaciones en la Cache, se esperan hasta que los datos sean correctamente cargados en memoria
                Thread.Sleep(1000);
            }
            if (!LockConfig.ExistLockFile(_configurationManager.Name))
            {
                LockConfig.LockFile(_configurationManager.Name);
                try
                {
                    foreach (var sectionManager in _configurationManager.SectionManagers)
                    {
                        sectionManager.WriteSectionToFile(_configurationManager.FileLocation);
                    }
                }
                finally
                {
                    LockConfig.UnlockFile(_configurationManager.Name);
                }
            }
            else
            {
                throw new Exception("No es posible escribir el archivo de configuración. El Archivo ha sido bloqueado.");
            }
        }

        /// <summary>
        /// Se vacua la memoria para elimiar los cambios realizados y cargar los datos oficiales del archivo
        /// </summary>
        public void Reload()
        {
            String name = _configurationManager.Name;
            _configurationManager = new ComponentConfiguration();
            _configurationManager.Name = name;
            LoadCache();
            return;
        }

     
        /// <summary>
        /// Inicializar el componente determina si los datos de configuración ya han sido cargados previamente o
        /// inicializa dicha carga en caso contrario
        /// </summary>
        private void Init()
        {
            String keyName = _configurationManager.Name;
            try
            {
                _configurationManager = (ComponentConfiguration)cache.GetData(keyName);
            }
            catch (Exception)
            {
                _configurationManager = null;
                cache.Flush();
            }


            //Determinar si es necesario cargar cache
            if (_configurationManager == null)
            {
                _configurationManager = new ComponentConfiguration();
                _configurationManager.Name = keyName;
                lock (cache)
                {
                    LoadCache();
                }

            }
        }

        /// <summary>
        /// ejecuta toda la carga de datos para las configuraciones
        /// </summary>
        private void LoadCache()
        {
            _configurationManager.SectionManagers = new List<ISectionManager>();
            _configurationManager.FileLocation = _configurationManager.Name + ".config";
            var loadFinish = LoadCacheWithValidation();
            int count = 0;
            while (!loadFinish)
            {
                if (count > 5)
                {
                    throw new Exception("No es posible leer el archivo de configuración. El Archivo ha sido bloqueado.");
                }
                count++;
                loadFinish = LoadCacheWithValidation();
            }

        }

        /// <summary>
        /// Genera la carga con validación del archivo lock
        /// </summary>
        /// <returns></returns>
        private bool LoadCacheWithValidation()
        {
            var loadFinish = false;
            //Verificar si no existe un LOCK que indique que se esta ejecutando una escritura
            if (LockConfig.ExistLockFile(_configurationManager.Name))
            {
                Thread.Sleep(1000);
                ComponentConfiguration cachedConfiguration = (ComponentConfiguration)cache.GetData(_configurationManager.Name);
                if (cachedConfiguration != null)
                {
                    _configurationManager = cachedConfiguration;
                    loadFinish = true;
                }
                else if (!LockConfig.ExistLockFile(_configurationManager.Name))
                {
                    LoadConfiguration();
                    loadFinish = true;
                }
            }
            else
            {
                LoadConfiguration();
                loadFinish = true;
            }
            return loadFinish;
        }

        /// <summary>
        /// Ejecuta el proceso de carga del archivo
        /// </summary>
        private void LoadConfiguration()
        {
            //Realizar carga de seciones independientes
            foreach (String val in GetAllSectionFromFile(_configurationManager.FileLocation))
            {
                LoadComponentSection(val);
            }
            FileDependency dependency = new FileDependency(_configurationManager.FileLocation);
            cache.Add(_configurationManager.Name, _configurationManager, CacheItemPriority.Normal, null, dependency);
            return;
        }


        /// <summary>
        /// Obtiene las configuraciones de sección desde el archivo .Config y lo carga en 
        /// las secciones de cada administrador.
        /// </summary>
        private void LoadComponentSection(string sectionName)
        {

            Type classType = Type.GetType("SellaRix."
                + char.ToUpper(sectionName[0]).ToString() + sectionName.Substring(1));
            var sectionManager = new SectionFactory().Create(classType);
          
            sectionManager.LoadSectionFromFile(_configurationManager.FileLocation);
            var managers = _configurationManager.SectionManagers.Where(w => w.GetType().Name == sectionManager.GetType().Name);
            if (managers.Count() > 0)
            {
                _configurationManager.SectionManagers.Remove(managers.First());
            }
            _configurationManager.SectionManagers.Add(sectionManager);
        }

        /// <summary>
        /// Carga todos los sectiones existentes en un archivo .config de determinado
        /// componente.
        /// </summary>
        /// <param name="fileName">Ruta del archivo .Config del componente</param>
        private List<String> GetAllSectionFromFile(string fileName)
        {
            List<String> sections = new List<string>();

            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            System.Configuration.Configuration conf;
            lock (map)
            {
                conf = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                foreach (ConfigurationSection section in conf.Sections)
                {
                    if (Global.VALIDSECTIONS.Contains(section.SectionInformation.Name))
                    {
                        sections.Add(char.ToUpper(section.SectionInformation.Name[0]).ToString() + section.SectionInformation.Name.Substring(1));
                    }
                }
                return sections;
            }
        }
    }
}
