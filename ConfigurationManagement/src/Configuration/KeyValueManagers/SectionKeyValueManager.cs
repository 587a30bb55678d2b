/*
 * Provides the shared in-memory side of the key/value section managers. Subclasses fill
 * _sectionSettings.ValueList from a file and write it back, while this class reads single values,
 * merges edits coming from callers and lists the entries that are not locked. ValueList maps each
 * key to a KeyValueEntryElement. LoadSection can swap in another settings object, and every later
 * call then works on that object.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SellaRix;
using SellaRix.Implement;
using ConfigurationManagement.Configuration.KeyValueElement;

namespace ConfigurationManagement.Configuration.KeyValueManagers
{
    public abstract class SectionKeyValueManager : ISectionManager
    {
        /// <summary>
        /// Suffix that marks an entry as naming another key whose value is stored encrypted in the
        /// file.
        /// </summary>
        protected const string POSFIJO_CRYPTO = "_Crypto";

        /// <summary>
        /// Holds the ValueList shared by every method here and by the subclasses' load and write
        /// methods.
        /// </summary>
        protected SectionKeyValueSettings _sectionSettings;
        protected string name;

        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }

        public abstract void LoadSectionFromFile(String fileName);

        public abstract void WriteSectionToFile(String fileName);           

        public void LoadSection(ISection section)
        {
            // The section is replaced only when a settings object already exists, so a manager
            // whose constructor set none ignores the call. A section that is not a
            // SectionKeyValueSettings makes the cast throw.
            if (section != null && _sectionSettings != null)
            {
                _sectionSettings = (SectionKeyValueSettings)section;
                _sectionSettings.ValueList = (_sectionSettings.ValueList != null) ? _sectionSettings.ValueList : new Dictionary<String, Object>();
            }
        }

        public object GetValue(string key)
        {
            // The key is trimmed but the dictionary keys are not. For a missing key,
            // FirstOrDefault returns a default pair whose Value is null, so the method returns
            // String.Empty.
            Object item = _sectionSettings.ValueList.Where(w => w.Key == key.Trim()).FirstOrDefault().Value;
            String value = String.Empty;
            // The check compares simple type names, so any item whose type is not named
            // KeyValueEntryElement also yields String.Empty.
            if (item != null && item.GetType().Name == typeof(KeyValueEntryElement).Name)
            {
                value = ((KeyValueEntryElement)item).Value;
            }
            return value;
        }

        public string GetValueToString(string key)
        {
            // The cast holds because GetValue always returns a string.
            return (string)this.GetValue(key);
        }

        public void SetValues(Dictionary<string, object> values)
        {
            foreach (KeyValuePair<string, Object> item in values)
            {
                // Each incoming value must be a SectionKeyObject, otherwise the casts below throw.
                if (_sectionSettings.ValueList.ContainsKey(item.Key))
                {
                    // Se agrego para que solo se agreguen las configuraciones cuyo valor no este bloqueado 
                    ConfigurationLockCollection lockCollection = ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).LockAttributes;

                    // si esta bloqueado, solo no lo toca
                    if (!(lockCollection.Count > 0 && lockCollection.Contains("value")))
                    {
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Value = ((SectionKeyObject)item.Value).value;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Enabled = ((SectionKeyObject)item.Value).enabled.ToString().ToLower();
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Type = ((SectionKeyObject)item.Value).type;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Description = ((SectionKeyObject)item.Value).description;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Options = ((SectionKeyObject)item.Value).options;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Mask = ((SectionKeyObject)item.Value).mask;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).Tooltip = ((SectionKeyObject)item.Value).tooltip;
                        ((KeyValueEntryElement)_sectionSettings.ValueList[item.Key]).ShowOn = ((SectionKeyObject)item.Value).show_on;
                    }
                }
                else
                {
                    // An unknown key gets a new element. Adding it cannot collide because
                    // ContainsKey has just returned false.
                    KeyValueEntryElement configurationEntry = new KeyValueEntryElement();
                    configurationEntry.Key = item.Key;
                    configurationEntry.Value = ((SectionKeyObject)item.Value).value;
                    configurationEntry.Enabled = ((SectionKeyObject)item.Value).enabled.ToString().ToLower();
                    configurationEntry.Type = ((SectionKeyObject)item.Value).type;
                    configurationEntry.Description = ((SectionKeyObject)item.Value).description;
                    configurationEntry.Options = ((SectionKeyObject)item.Value).options;
                    configurationEntry.Mask = ((SectionKeyObject)item.Value).mask;
                    configurationEntry.Tooltip = ((SectionKeyObject)item.Value).tooltip;
                    configurationEntry.ShowOn = ((SectionKeyObject)item.Value).show_on;

                    _sectionSettings.ValueList.Add(item.Key, configurationEntry);
                }
            }
        }
       
        public Dictionary<string, object> GetValues()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            
            try
            {
                foreach (KeyValuePair<string, object> item in this._sectionSettings.ValueList)
                {
                    // Null items, items of another type and elements with LockItem set are left
                    // out.
                    if (item.Value != null && item.Value.GetType().Name == typeof(KeyValueEntryElement).Name && !((KeyValueEntryElement)item.Value).LockItem)
                        values.Add(((KeyValueEntryElement)item.Value).Key, (KeyValueEntryElement)item.Value);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return values;
        }

        public void ReloadFile(string fileName)
        {
        }

        #region Metodos Inactivos
        /// <summary>
        /// Always returns null, whatever the key.
        /// </summary>
        public entry GetEntryValue(string key)
        {
            return null;
        }
        
        public void SetValue(string keyName, string value)
        {
            // Only Value is changed, and a key missing from ValueList is ignored.
            if (_sectionSettings.ValueList.ContainsKey(keyName))
            {
                ((KeyValueEntryElement)_sectionSettings.ValueList[keyName]).Value = value;
            }
        }
        #endregion Metodos Inactivos 
    }
}
