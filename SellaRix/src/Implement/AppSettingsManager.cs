#region

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

using UtilsCryptography;
#endregion
namespace SellaRix.Implement
{
  public class AppSettingsManager : ISectionManager
  {
    private const string POSFIJO_CRYPTO = "_Crypto";
    private AppSettings _appSettings;

        public string Name
        {
            get
            {
                return Global.APPSETTINGS;
            }
            set { }
        }

        void ISectionManager.LoadSection(ISection section)
    {
      if (section != null && section.GetType().Name == typeof (AppSettings).Name)
      {
        _appSettings =(AppSettings)section;
        _appSettings.ValueList = _appSettings.ValueList != null ? _appSettings.ValueList : new Dictionary<string, object>();
      }
      else
      {
        _appSettings =new AppSettings
        {
          ValueList = new Dictionary<string, object>()
        };
      }
    }

    object ISectionManager.GetValue(string key)
    {
      var keyValuePair = _appSettings.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault();
      var str = String.Empty;
      var element = keyValuePair.Value;
      if(element != null && element.GetType().Name == typeof (KeyValueConfigurationElement).Name)
      {
        str =((KeyValueConfigurationElement)element).Value;
      }
      return str;
    }

    entry ISectionManager.GetEntryValue(string key)
    {
      var keyValuePair = _appSettings.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault();
      var entry = new entry();
      var element = keyValuePair.Value;
      if(element != null && element.GetType().Name == typeof (KeyValueConfigurationElement).Name)
      {
        entry.Key =((KeyValueConfigurationElement)element).Key;
        entry.Value =((KeyValueConfigurationElement)element).Value;
        entry.LockAttributes = ((ConfigurationElement)element).LockAttributes.Count> 0 && ((ConfigurationElement)element).LockAttributes.Contains("value")  ? true:false;
        entry.LockItem = ((ConfigurationElement)element).LockItem;
      }
      return entry;
    }


    void ISectionManager.SetValues(Dictionary<string, object> values)
    {
      foreach(var keyValuePair in values)
      {

        if(_appSettings.ValueList.ContainsKey(keyValuePair.Key))
        {
                    var LockAttributes = ((KeyValueConfigurationElement)_appSettings.ValueList[keyValuePair.Key])
                        .LockAttributes;

                    if (LockAttributes.Count <= 0 || !LockAttributes.Contains("value"))
                        ((KeyValueConfigurationElement)_appSettings.ValueList[keyValuePair.Key]).Value =
                     ((entry)keyValuePair.Value).Value;
        }
        else
        {
          var element = new KeyValueConfigurationElement(keyValuePair.Key, "");
          element.Value =((entry)keyValuePair.Value).Value;
          _appSettings.ValueList.Add(keyValuePair.Key, element);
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
        foreach(KeyValuePair<string, object> keyValuePair in _appSettings.ValueList)
        {
          if(keyValuePair.Value != null && keyValuePair.Value.GetType().Name == typeof (KeyValueConfigurationElement).Name &&!((KeyValueConfigurationElement)keyValuePair.Value).LockItem)
          {
            res.Add(((KeyValueConfigurationElement)keyValuePair.Value).Key, keyValuePair.Value);
          }
        }
      }
      catch(Exception ex)
      {
        throw;
      }
      return res;
    }

    void ISectionManager.LoadSectionFromFile(string fileName)
    {
      _appSettings =new AppSettings();
      _appSettings.ValueList = new Dictionary<string, object>();
      var res = new Dictionary<string, object>();
      _appSettings.Name = typeof (AppSettings).Name;
      try
      {
        var map = new ExeConfigurationFileMap
        {
          ExeConfigFilename = fileName
        };
        var config = global::System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        foreach(KeyValueConfigurationElement element in config.AppSettings.Settings)
        {
            if (element.Key.EndsWith(POSFIJO_CRYPTO))
            {
                var actualkey = element.Key.Replace(POSFIJO_CRYPTO, "");
                KeyValueConfigurationElement configurationelement = (KeyValueConfigurationElement)res[actualkey];
                if (configurationelement.Value != "")
                {
                    configurationelement.Value =  CryptoProvider.Decrypt(configurationelement.Value);
                    res[actualkey] = configurationelement;
                }
            }
          res.Add(element.Key, element);
        }

      }
      catch (Exception exception)
      {
        throw;
      }
      _appSettings.ValueList = res;
    }

    void ISectionManager.WriteSectionToFile(string fileName)
    {
      var map = new ExeConfigurationFileMap();
      map.ExeConfigFilename = fileName;
      System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
      foreach(KeyValuePair<string, object> element in _appSettings.ValueList)
      {
        if(config.AppSettings.Settings[element.Key] == null)
        {
            if (element.Key.EndsWith(POSFIJO_CRYPTO))
            {
                var actualkey = element.Key.Replace(POSFIJO_CRYPTO, "");
                var datatoencrypt = config.AppSettings.Settings[actualkey].Value;
                if (datatoencrypt != "")
                {
                    datatoencrypt = CryptoProvider.Encrypt(datatoencrypt);
                    config.AppSettings.Settings[actualkey].Value = datatoencrypt;
                }
            }
          config.AppSettings.Settings.Add(new KeyValueConfigurationElement(element.Key, ((KeyValueConfigurationElement)element.Value).Value));
        }
            else
        {
              if (element.Key.EndsWith(POSFIJO_CRYPTO))
              {
                  var actualkey = element.Key.Replace(POSFIJO_CRYPTO, "");
                  var datatoencrypt = config.AppSettings.Settings[actualkey].Value;
                  if (datatoencrypt != "")
                  {
                      datatoencrypt = CryptoProvider.Encrypt(datatoencrypt);
                      config.AppSettings.Settings[actualkey].Value = datatoencrypt;
                  }
              }
              config.AppSettings.Settings[element.Key].Value = ((KeyValueConfigurationElement)element.Value).Value;
        }
      }
      config.Save();
      // Mono's Save leaves out lockItem and lockAttributes: they are put back on the saved entries
      var saved = XDocument.Load(fileName);
      foreach (var add in saved.Root.Elements("appSettings").Elements("add"))
      {
        object element;
        if (!_appSettings.ValueList.TryGetValue((string)add.Attribute("key"), out element))
          continue;
        if (((ConfigurationElement)element).LockItem)
          add.SetAttributeValue("lockItem", "true");
        if (((ConfigurationElement)element).LockAttributes.Count > 0)
          add.SetAttributeValue("lockAttributes", ((ConfigurationElement)element).LockAttributes.AttributeList);
      }
      saved.Save(fileName);
    }

    string ISectionManager.GetValueToString(string key)
    {
      var keyValuePair = _appSettings.ValueList.Where(Keyname => Keyname.Key == key.Trim()).FirstOrDefault();
      var str = String.Empty;
      var element = keyValuePair.Value;
      if (element != null && element.GetType().Name == typeof(KeyValueConfigurationElement).Name)
      {
        str = ((KeyValueConfigurationElement)element).Value;
      }
      return str;
    }
  }
}
