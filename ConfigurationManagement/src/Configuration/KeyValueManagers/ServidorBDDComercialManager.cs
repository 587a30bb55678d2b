/*
 * Reads and writes the ServidorBDDComercial section of a configuration file as key-value entries.
 * Each entry named by a marker key is decrypted on load and encrypted again on save.
 * LoadSectionFromFile turns the file's entries into the settings' ValueList, keyed by Key, and
 * WriteSectionToFile reopens the file, merges ValueList into it and saves. ValueList is the only
 * state the two methods share.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using SellaRix.Entities;
using SellaRix.Implement;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using UtilsCryptography;
using ConfigurationManagement.Configuration.KeyValueSections;

namespace ConfigurationManagement.Configuration.KeyValueManagers
{
    /// <summary>
    /// Manager del KeyValueSection "ServidorBDDComercial"
    /// Responsable de leer y escribir el archivo de configuracion la seccion serviorBDDComercial y retornar un sectionManager de este tipo
    /// </summary>
    public class ServidorBDDComercialManager : SectionKeyValueManager
    {
        #region Constructor
        public ServidorBDDComercialManager()
        {
            // Section name handed to GetSection in both methods; the section found there is cast
            // to ServidorBDDComercialSection.
            name = "ServidorBDDComercial";
            this._sectionSettings = new ServidorBDDComercial();
        }
        #endregion
        #region Public Methods


        public override void LoadSectionFromFile(string fileName)
        {
            // Cleared before reading, so an exception below leaves an empty ValueList rather than
            // values from an earlier load.
            this._sectionSettings.ValueList = new Dictionary<string, object>();
            Dictionary<string, object> values = new Dictionary<string, object>();
            this._sectionSettings.Name = typeof(ServidorBDDComercial).Name;

            try
            {
                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = fileName;
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

                var configurationSection =
                    ((ServidorBDDComercialSection)config.GetSection(this.name)).ConfigurationSection;
                foreach (ConfigurationManagement.Configuration.KeyValueElement.KeyValueEntryElement item in configurationSection)
                {

                    // Marker keys name their target by dropping the marker: every occurrence is
                    // removed by Replace, and the remainder is the key of the entry whose value is
                    // held encrypted.
                    if (item.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        String keyRealValue = item.Key.Replace(POSFIJO_CRYPTO, "");

                        // The real key is taken from the section, also when it comes after its marker
                        ConfigurationManagement.Configuration.KeyValueElement.KeyValueEntryElement realEntry = configurationSection[keyRealValue];

                        // Empty or absent targets are skipped; otherwise the element's own Value
                        // is replaced by its decrypted text.
                        if (realEntry != null && realEntry.Value != "")
                        {
                            realEntry.Value = CryptoProvider.Decrypt(realEntry.Value);
                            values[keyRealValue] = realEntry;
                        }

                    }
                    // Added whether or not it is a marker, so ValueList holds every key found in
                    // the section.
                    values[item.Key] = item;

                }
            }
            catch (Exception er)
            {
                throw;
            }

            this._sectionSettings.ValueList = values;


        }


        /// <summary>
        /// Método que graba al archivo de configuración los datos de configuración de la aplicación.
        /// </summary>
        public override void WriteSectionToFile(string fileName)
        {
            // Merges ValueList into the section the file has now. New keys are added as copied
            // elements. Known keys always take Value and Enabled from ValueList, and they take
            // Type, Description, Options, Mask, ShowOn and Tooltip only when those are non-empty.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap() { ExeConfigFilename = fileName };
            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(
            map, ConfigurationUserLevel.None);


            var configurationSection =
                ((ServidorBDDComercialSection)config.GetSection(this.name)).ConfigurationSection;
            foreach (var pair in this._sectionSettings.ValueList)
            {
                // Null from the string indexer means the file has no entry with this key yet.
                if (configurationSection[pair.Key] == null)
                {
                    if (pair.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        String keyRealValue = pair.Key.Replace(POSFIJO_CRYPTO, "");

                        ConfigurationManagement.Configuration.KeyValueElement.KeyValueEntryElement realEntry = configurationSection[keyRealValue];

                        if (realEntry.Value != "")
                        {
                            realEntry.Value = CryptoProvider.Encrypt(realEntry.Value);
                            // Reassigning through the string indexer keeps the entry at the same
                            // position in the collection.
                            configurationSection[keyRealValue] = realEntry;
                        }

                    }
                    // A copy is added: the marker encrypts the file's element, not the value kept in ValueList
                    configurationSection.Add(((KeyValueElement.KeyValueEntryElement)pair.Value).Copy());

                }
                else
                {

                    if (pair.Key.EndsWith(POSFIJO_CRYPTO))
                    {
                        String keyRealValue = pair.Key.Replace(POSFIJO_CRYPTO, "");

                        ConfigurationManagement.Configuration.KeyValueElement.KeyValueEntryElement realEntry = configurationSection[keyRealValue];

                        if (realEntry.Value != "")
                        {
                            realEntry.Value = CryptoProvider.Encrypt(realEntry.Value);
                            configurationSection[keyRealValue] = realEntry;
                        }

                    }
                    // Value and Enabled are copied unconditionally, so an empty Value here does
                    // clear the file's value.
                    configurationSection[pair.Key].Value = ((KeyValueElement.KeyValueEntryElement)pair.Value).Value;
                    configurationSection[pair.Key].Enabled = ((KeyValueElement.KeyValueEntryElement)pair.Value).Enabled;
                    // For the descriptive attributes an empty string means "keep what the file
                    // has".
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).Type.Equals(""))
                    {
                        configurationSection[pair.Key].Type = ((KeyValueElement.KeyValueEntryElement)pair.Value).Type;
                    }
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).Description.Equals(""))
                    {
                        configurationSection[pair.Key].Description = ((KeyValueElement.KeyValueEntryElement)pair.Value).Description;
                    }
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).Options.Equals(""))
                    {
                        configurationSection[pair.Key].Options = ((KeyValueElement.KeyValueEntryElement)pair.Value).Options;
                    }
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).Mask.Equals(""))
                    {
                        configurationSection[pair.Key].Mask = ((KeyValueElement.KeyValueEntryElement)pair.Value).Mask;
                    }
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).ShowOn.Equals(""))
                    {
                        configurationSection[pair.Key].ShowOn = ((KeyValueElement.KeyValueEntryElement)pair.Value).ShowOn;
                    }
                    if (!((KeyValueElement.KeyValueEntryElement)pair.Value).Tooltip.Equals(""))
                    {
                        configurationSection[pair.Key].Tooltip = ((KeyValueElement.KeyValueEntryElement)pair.Value).Tooltip;
                    }

                }

            }



            // Saves in the default mode, which writes only what was modified.
            config.Save();


        }


        #endregion

    }
}
