/*
 * Loads and saves the "SaciClient" section of an exe configuration file given by path. It follows
 * the same marker-based decryption on load and encryption on write as the other key/value
 * managers, sharing ValueList and POSFIJO_CRYPTO through SectionKeyValueManager. Before writing,
 * it rebuilds the two endpoint URLs from the host and port entries, so the values saved in
 * SaciEndPoint and SaciEndPointSSL always follow Saci, SaciPort and SaciSSLPort, unless one of
 * those keys is missing.
 */
using ConfigurationManager = System.Configuration.ConfigurationManager;
using ConfigurationManagement.Configuration.KeyValueSections;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ConfigurationManagement.Configuration.Collections;
using SellaRix;
using SellaRix.Implement;
using ConfigurationManagement.Configuration.KeyValueElement;
using UtilsCryptography;

namespace ConfigurationManagement.Configuration.KeyValueManagers
{
    public class SaciClientManager : SectionKeyValueManager
    {
        public SaciClientManager()
        {
            // This name selects the section in the file and is also returned by the Name property.
            this.name = "SaciClient";
            this._sectionSettings = new SaciClient();
        }

        public override void LoadSectionFromFile(string fileName)
        {
            // Limpiar las configuraciones
            _sectionSettings.ValueList = new Dictionary<string, object>();

            // Tabla maestra de configuraciones y cifrados en caso de que existan
            Dictionary<string, object> ConfList = new Dictionary<string, object>();

            // The settings object is named after the settings class, not after the file section.
            _sectionSettings.Name = typeof(SaciClient).Name;
            
            ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
            configFile.ExeConfigFilename = fileName;

            // Any exception from opening or casting the section propagates, and ValueList is left
            // as the empty dictionary set above.
            try
            {
                // Cargar la seccion del archivo a objeto
                SaciClientSection sectionConfiguration = (SaciClientSection)ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None).GetSection(this.name);
                // The file must contain a section named this.name of type SaciClientSection,
                // otherwise the cast or the member access throws.
                SectionKeyValueCollection configurationSection = sectionConfiguration.ConfigurationSection;

                foreach (KeyValueEntryElement entry in configurationSection)
                {
                    // A "_Crypto" marker names its real key by having the suffix removed, so
                    // "Password_Crypto" gives "Password".
                    if (entry.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        string keyName = entry.Key.Replace(POSFIJO_CRYPTO, "");
                        // The real key is taken from the section, also when it comes after its marker
                        KeyValueEntryElement KeyEntry = configurationSection[keyName];
                        // Only an existing real key with a non-empty value is decrypted.
                        if (KeyEntry != null && KeyEntry.Value != "")
                        {
                            // The element itself is decrypted, so ValueList sees plain text from
                            // here on.
                            KeyEntry.Value = CryptoProvider.Decrypt(KeyEntry.Value);
                            ConfList[keyName] = KeyEntry;
                        }
                    }
                    // Each entry, marker or not, is also stored under its own key.
                    ConfList[entry.Key] = entry;
                }
            }
            catch (Exception)
            {
                throw;
            }

            _sectionSettings.ValueList = ConfList;
        }

        public override void WriteSectionToFile(string fileName)
        {
            ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
            configFile.ExeConfigFilename = fileName;

            // Abrir el archivo de configuracion
            System.Configuration.Configuration fileConfiguration = ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);

            // Actualizar endpoints Saci                
            UpdateEndpoints();

            // Tomar la seccion a modificar
            SectionKeyValueCollection confSectionKeyValueCollection = ((SaciClientSection)fileConfiguration.GetSection(this.name)).ConfigurationSection;

            // Actualizamos los keyvaluepare entries
            foreach (KeyValuePair<string, Object> entry in _sectionSettings.ValueList)
            {
                // Si no existe la clave, agregarla
                if (confSectionKeyValueCollection[entry.Key] == null)
                {
                    // For a marker that the file lacks, the file's copy of the real key is
                    // encrypted before the marker is added.
                    if (entry.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        string keyName = entry.Key.Replace(POSFIJO_CRYPTO, "");
                        KeyValueEntryElement KeyEntry = confSectionKeyValueCollection[keyName];
                        // An empty value is left unencrypted.
                        if (KeyEntry.Value != "")
                        {
                            KeyEntry.Value = CryptoProvider.Encrypt(KeyEntry.Value);
                            confSectionKeyValueCollection[keyName] = KeyEntry;
                        }
                    }

                    // A copy is added: the marker encrypts the file's element, not the value kept in ValueList
                    confSectionKeyValueCollection.Add(((KeyValueEntryElement)entry.Value).Copy());
                }
                else // Actualizar
                {
                    // An existing marker re-encrypts its real key's value in the file on every
                    // write.
                    if (entry.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        string keyName = entry.Key.Replace(POSFIJO_CRYPTO, "");
                        KeyValueEntryElement KeyEntry = confSectionKeyValueCollection[keyName];
                        if (KeyEntry.Value != "")
                        {
                            KeyEntry.Value = CryptoProvider.Encrypt(KeyEntry.Value);
                            confSectionKeyValueCollection[keyName] = KeyEntry;
                        }
                    }

                    // Value and Enabled are always overwritten, while each of the six attributes
                    // below is copied only when non-empty, so an empty one keeps the file's value.
                    confSectionKeyValueCollection[entry.Key].Value = ((KeyValueEntryElement)entry.Value).Value;
                    confSectionKeyValueCollection[entry.Key].Enabled = ((KeyValueEntryElement)entry.Value).Enabled;

                    if (!((KeyValueEntryElement)entry.Value).Type.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].Type = ((KeyValueEntryElement)entry.Value).Type;
                    }
                    if (!((KeyValueEntryElement)entry.Value).Description.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].Description = ((KeyValueEntryElement)entry.Value).Description;
                    }
                    if (!((KeyValueEntryElement)entry.Value).Options.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].Options = ((KeyValueEntryElement)entry.Value).Options;
                    }
                    if (!((KeyValueEntryElement)entry.Value).Mask.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].Mask = ((KeyValueEntryElement)entry.Value).Mask;
                    }
                    if (!((KeyValueEntryElement)entry.Value).ShowOn.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].ShowOn = ((KeyValueEntryElement)entry.Value).ShowOn;
                    }
                    if (!((KeyValueEntryElement)entry.Value).Tooltip.Equals(""))
                    {
                        confSectionKeyValueCollection[entry.Key].Tooltip = ((KeyValueEntryElement)entry.Value).Tooltip;
                    }
                }
            }

            // The parameterless Save writes the changes made to this Configuration back to the
            // mapped file.
            fileConfiguration.Save();
        }

        private void UpdateEndpoints()
        {
            try
            {
                // First throws when a key is absent, and the empty catch below then ends the
                // method. An endpoint already assigned before the failure keeps its new value, and
                // later assignments are skipped.
                String SaciName = ((KeyValueEntryElement)_sectionSettings.ValueList.Where(w => w.Key ==
                "Saci").First().Value).Value;
                String SaciPort = ((KeyValueEntryElement)_sectionSettings.ValueList.Where(w => w.Key ==
                "SaciPort").First().Value).Value;
                String SaciSSLPort = ((KeyValueEntryElement)_sectionSettings.ValueList.Where(w => w.Key ==
                "SaciSSLPort").First().Value).Value;

                ((KeyValueEntryElement)_sectionSettings.ValueList.Where(w => w.Key ==
                    "SaciEndPoint").First().Value).Value = "http://" + SaciName + ":" + SaciPort + "/saci/";
                ((KeyValueEntryElement)_sectionSettings.ValueList.Where(w => w.Key ==
                    "SaciEndPointSSL").First().Value).Value = "https://" + SaciName + ":" + SaciSSLPort + "/saci/";
            }
            catch (Exception)
            {
            }
        }
    }
}
