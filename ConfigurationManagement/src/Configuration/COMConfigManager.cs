/*
 * Keeps one named ComponentConfiguration, made of a list of section managers and a file location,
 * and shares it through an Enterprise Library cache keyed by that name. The constructor checks the
 * cache first. Only on a miss does it read the file "<name>.config", build one section manager per
 * recognised section, and cache the result with a file dependency. Get and set calls by section
 * name go to the first manager with that name. Write pushes every manager back to the file while
 * holding a lock file named after the configuration, and Reload rebuilds the object through the
 * same load path. Static helpers open any configuration file directly to list its sections, read
 * their descriptions or change one.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SellaRix.Entities;
using SellaRix.Implement;
using LockFiles = SellaRix.Implement.LockConfig;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using System.Threading;

namespace ConfigurationManagement.Configuration
{
    public class COMConfigManager
    {
        #region Members
        /// <summary>
        /// Current configuration, which may be the very object stored in the cache under its Name;
        /// Init, Reload and LoadCacheWithValidation replace it as a whole rather than editing it.
        /// </summary>
        private ComponentConfiguration _configurationManager;
        /// <summary>
        /// Stores each loaded ComponentConfiguration under its Name; Init also locks on this object
        /// while it loads.
        /// </summary>
        protected ICacheManager cache;
        #endregion

        #region Constructor
        /// <summary>
        /// The name is both the cache key and the base of the file name that LoadCache reads:
        /// "AddViewer" would read "AddViewer.config".
        /// </summary>
        public COMConfigManager(ICacheManager cacheConfig, string name)
        {
            cache = cacheConfig;
            _configurationManager = new ComponentConfiguration();
            // Init reads the name back from this object to use as the cache key, so it has to be
            // set before Init runs.
            _configurationManager.Name = name;
            Init();
        }
        
        #endregion

        #region Public Methods

        /// <summary>
        /// Gives an empty dictionary, not null, when no manager has that name; the name must equal
        /// the manager's Name exactly.
        /// </summary>
        public Dictionary<string, object> GetValues(string sectionName)
        {
            var values = new Dictionary<string, object>();
            IEnumerable<ISectionManager> iSectMgmts = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (iSectMgmts.Count() > 0)
            {
                values = iSectMgmts.First().GetValues();
            }

            return values;
        }

        /// <summary>
        /// Null means the section name matched no manager; for a known section the result is
        /// whatever that manager's GetValue returns.
        /// </summary>
        public object GetValue(string sectionName, string keyName)
        {
            object value = null;
            IEnumerable<ISectionManager> iSectMgmts = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (iSectMgmts.Count() > 0)
            {
                value = iSectMgmts.First().GetValue(keyName);
            }
            return value;
        }

        /// <summary>
        /// An unknown section gives string.Empty here, not null.
        /// </summary>
        public string GetValueToString(string sectionName, string key)
        {
            string value = string.Empty;
            IEnumerable<ISectionManager> iSectMgmts = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (iSectMgmts.Count() > 0)
            {
                value = iSectMgmts.First().GetValueToString(key);
            }
            return value;
        }

        /// <summary>
        /// Changes only the in-memory manager, and the file is untouched until Write; an unknown
        /// section name is ignored without error.
        /// </summary>
        public void SetValues(string sectionName, Dictionary<string, object> values)
        {
            IEnumerable<ISectionManager> iSectMgmts = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (iSectMgmts.Count() > 0)
            {
                iSectMgmts.First().SetValues(values);
            }
        }

        /// <summary>
        /// Same lookup as SetValues: the value goes to the first matching manager, and an unknown
        /// section is ignored.
        /// </summary>
        public void SetValue(string sectionName, string keyName, string value)
        {
            IEnumerable<ISectionManager> iSectMgmts = _configurationManager.SectionManagers.Where(w => w.Name == sectionName);
            if (iSectMgmts.Count() > 0)
            {
                iSectMgmts.First().SetValue(keyName, value);
            }
        }

        /// <summary>
        /// Holds the configuration's lock file while writing, so loads in LoadCacheWithValidation
        /// can see that a write is in progress. If another lock exists it waits 2 seconds once; if
        /// the lock is still there, nothing is written and the method returns without error.
        /// </summary>
        public void Write()
        {
            bool locked = false;
            try
            {
                if (LockFiles.ExistLockFile(_configurationManager.Name))
                {
                    Thread.Sleep(2000);
                }

                if (!LockFiles.ExistLockFile(_configurationManager.Name))
                {
                    LockFiles.LockFile(_configurationManager.Name);
                    locked = true;

                    // Each manager reopens the file and saves its own section, so the file is
                    // saved once per section.
                    foreach (ISectionManager localSectionManager in _configurationManager.SectionManagers)
                    {
                        localSectionManager.WriteSectionToFile(_configurationManager.FileLocation);
                    }
                }


            }
            catch (Exception er)
            {
                throw;
            }
            finally
            {
                // Only the lock this call took: another writer's lock stays until it ends.
                if (locked)
                    LockFiles.UnlockFile(_configurationManager.Name);
            }
        }

        /// <summary>
        /// Only the name survives; sections and file location are rebuilt by LoadCache, which reads
        /// the file or, while a lock file exists, may take the cached object instead. Values set
        /// but not yet written are lost.
        /// </summary>
        public void Reload()
        {
            var configManagerName = _configurationManager.Name;
            _configurationManager = new ComponentConfiguration();
            _configurationManager.Name = configManagerName;
            LoadCache();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Cache first, file second: if the cache has an object under this name it is used as it is
        /// and the file is not read.
        /// </summary>
        private void Init()
        {

            var configManagerName = _configurationManager.Name;

            
            try
            {
                // The cast throws if the cache holds some other type under this key; the catch
                // then treats that as a miss.
                _configurationManager = (ComponentConfiguration)cache.GetData(configManagerName);
            }
            catch (Exception err)
            {
                _configurationManager = null;
                // Flush empties the whole cache, not only this key, before the file is loaded
                // again.
                cache.Flush();
            }


            if (_configurationManager == null)
            {
                _configurationManager = new ComponentConfiguration();
                _configurationManager.Name = configManagerName;
                // Only one Init at a time per cache object can run LoadCache here; Reload calls
                // LoadCache without this lock.
                lock (this.cache)
                {
                    LoadCache();
                }
            }
        }

        private void LoadCache()
        {

            // Starts from an empty manager list; LoadComponentSection fills it, or
            // LoadCacheWithValidation swaps in a cached object.
            _configurationManager.SectionManagers = new List<ISectionManager>();

            _configurationManager.FileLocation = _configurationManager.Name + ".config";

            bool loadSucceed = LoadCacheWithValidation();


            // Counts retries. The first call plus up to six more makes seven attempts, and when
            // the seventh fails, cont is 6, which is greater than 5, and the exception is thrown.
            int cont = 0;

            while (!loadSucceed)
            {
                if (cont > 5)
                {
                    throw new Exception("No es posible leer el archivo de configuración. El Archivo ha sido bloqueado.");
                }
                cont++;
                loadSucceed = LoadCacheWithValidation();
            }


            
        }

        /// <summary>
        /// Returns false in one case only: a lock file was seen, the cache still had nothing after
        /// a 1 second wait, and the lock was gone at the second check. Every other path loads
        /// something and returns true.
        /// </summary>
        private bool LoadCacheWithValidation()
        {
            bool loadSucceed = false;

            if (LockFiles.ExistLockFile(_configurationManager.Name))
            {
                Thread.Sleep(1000);
                // While a writer holds the lock, an object that another load already put in the
                // cache is used in place of reading a file that is being written.
                ComponentConfiguration tempCM = (ComponentConfiguration)cache.GetData(_configurationManager.Name);
                if (tempCM != null)
                {
                    _configurationManager = tempCM;
                    loadSucceed = true;
                    //Proceso de relectura del cache, porque la lectura estaba durando mucho (Carga y muchos usuarios tratando de leer)
                    //De lo contrario el hilo generaba que no se cargara el archivo de configuración.
                }
                else
                {
                    //Se intenta acceder a un archivo que esta siendo escrito, por tal motivo se debe volver a realizar el cargue.
                    if (LockFiles.ExistLockFile(_configurationManager.Name))
                    {
                        // The lock is still held and nothing is cached, so the file is read
                        // anyway.
                        LoadConfiguration();
                        loadSucceed = true;
                    }


                }



            }
            else
            {

                // No lock file exists, so the file is read directly.
                LoadConfiguration();
                loadSucceed = true;
            }
            return loadSucceed;

        }

        /// <summary>
        /// Builds one manager per recognised section in the file, then caches this object with a
        /// FileDependency: the entry expires when the file changes, and the next Init that misses
        /// the cache reads the file again.
        /// </summary>
        private void LoadConfiguration()
        {
            List<string> allSections = GetAllSectionFromFile(_configurationManager.FileLocation);

            foreach (string sectionName in allSections)
            {
                if (ConfigurationManagement.AddConfigManager.ConfigurationKey.getSectionConfig(sectionName) != "")
                {
                    string sectionConfigName = ConfigurationManagement.AddConfigManager.ConfigurationKey.getSectionConfig(sectionName);
                }
                // The name arrives already capitalised by GetAllSectionFromFile and is used to
                // look up the section's type.
                LoadComponentSection(sectionName);
            }

            #region FileDependence
            FileDependency fileDependence = new FileDependency(_configurationManager.FileLocation);
            this.cache.Add(_configurationManager.Name, _configurationManager, CacheItemPriority.Normal, null, fileDependence);
            #endregion


        }

        /// <summary>
        /// Resolves the section type through ConfigurationKey, builds its manager with
        /// SectionConfigurationFactory and lets the manager read its own section from the file. If
        /// Type.GetType returns null, the factory's Activator call throws.
        /// </summary>
        private void LoadComponentSection(string sectionName)
        {
            Type objectType = Type.GetType(ConfigurationManagement.AddConfigManager.ConfigurationKey.getAssemblyFromSection(sectionName));
            SectionConfigurationFactory factory = new SectionConfigurationFactory();
            ISectionManager iSectionMgmt = factory.Create(objectType);
            iSectionMgmt.LoadSectionFromFile(_configurationManager.FileLocation);

            // Duplicates are matched by the manager's runtime type name, not by section name, so a
            // later section served by the same manager class replaces the earlier one.
            var sectionManagerExist = _configurationManager.SectionManagers.Where(w => w.GetType().Name == iSectionMgmt.GetType().Name);
            if (sectionManagerExist.Count() > 0)
            {
                _configurationManager.SectionManagers.Remove(sectionManagerExist.First());
            }

            _configurationManager.SectionManagers.Add(iSectionMgmt);
        }
        /// <summary>
        /// Lists the file's sections whose names are in VALIDSECTIONS, with the first letter
        /// upper-cased, so "addViewer" becomes "AddViewer"; all other sections are skipped.
        /// </summary>
        public static List<string> GetAllSectionFromFile(string fileName)
        {
            List<string> allSections = new List<string>();
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            lock (map)
            {
                System.Configuration.Configuration config =
                      ConfigurationManager.OpenMappedExeConfiguration(map,
                                               ConfigurationUserLevel.None);

                try
                {
                    foreach (ConfigurationSection cfgs in config.Sections)
                    {
                        if (ConfigurationManagement.AddConfigManager.ConfigurationKey.VALIDSECTIONS.Contains(cfgs.SectionInformation.Name))
                        {
                            allSections.Add(Char.ToUpper(cfgs.SectionInformation.Name[0]).ToString() + cfgs.SectionInformation.Name.Substring(1));

                        }
                    }

                }
                catch (Exception ex)
                {
                    throw;

                }
                return allSections;
            }
        }

        /// <summary>
        /// Same filter and capitalisation as GetAllSectionFromFile, but maps each name to a
        /// description: the Description of a KeyValueConfigurationSection, or an empty string for
        /// any other type. Dictionary.Add throws if two valid names capitalise to the same key.
        /// </summary>
        public static Dictionary<string, string> GetSectionsInformation(string fileName)
        {


            Dictionary<string, string> allSections = new Dictionary<string, string>();
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            lock (map)
            {
                System.Configuration.Configuration config =
                      ConfigurationManager.OpenMappedExeConfiguration(map,
                                               ConfigurationUserLevel.None);




                try
                {



                    foreach (ConfigurationSection cfgs in config.Sections)
                    {


                        if (ConfigurationManagement.AddConfigManager.ConfigurationKey.VALIDSECTIONS.Contains(cfgs.SectionInformation.Name))
                        {
                            if (cfgs is ConfigurationManagement.Configuration.KeyValueSections.KeyValueConfigurationSection)
                            {
                                allSections.Add(Char.ToUpper(cfgs.SectionInformation.Name[0]).ToString() + cfgs.SectionInformation.Name.Substring(1), ((ConfigurationManagement.Configuration.KeyValueSections.KeyValueConfigurationSection)cfgs).Description);
                            }
                            else
                            {
                                allSections.Add(Char.ToUpper(cfgs.SectionInformation.Name[0]).ToString() + cfgs.SectionInformation.Name.Substring(1), "");

                            }

                        }

                    }



                }
                catch (Exception ex)
                {



                    throw;

                }
                return allSections;

            }

        }

        /// <summary>
        /// Writes one section's description straight to the file, outside the lock file and the
        /// cache. The section must be a KeyValueConfigurationSection or the cast throws, and a
        /// missing section makes GetSection return null.
        /// </summary>
        public static void SetSectionDescription(string fileName, string sectionName, string description)
        {


            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            lock (map)
            {
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

                try
                {
                    ((ConfigurationManagement.Configuration.KeyValueSections.KeyValueConfigurationSection)config.GetSection(sectionName)).Description = description;
                    // Full mode writes every property of the opened configuration, not only the
                    // description changed here.
                    config.Save(ConfigurationSaveMode.Full);
                }
                catch (Exception ex)
                {
                    throw;

                }

            }

        }
                          

        
        #endregion
    }
}
