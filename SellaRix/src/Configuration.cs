using SellaRix.Implement;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SellaRix
{
  public class Configuration : IConfiguration
  {
    private static string _path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
    private global::SellaRix.Implement.ConfigurationManager _config;

    public Configuration()
    {
    }

    public Configuration(bool init = false)
    {
      if (!init)
        return;
      LockConfig.UnlockFiles();
    }

    public void Load(string componentName)
    {
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    public void Reload(string componentName)
    {
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        _config.Reload();
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    public Dictionary<string, entry> GetValues(string componentName, string sectionName)
    {
      var res = new Dictionary<string, entry>();
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        res = SectionsUtils.ConvertToSectionSerializer(_config.GetValues(sectionName));
      }
      catch (Exception ex)
      {
        throw;
      }
      return res;
    }

    public string GetValueToString(string componentName, string sectionName, string keyName)
    {
      string str = string.Empty;
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        str = _config.GetValueToString(sectionName, keyName);
      }
      catch (Exception ex)
      {
        throw;
      }
      return str;
    }

    public object GetValue(string componentName, string sectionName, string keyName)
    {
      object value = null;
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        value = _config.GetValue(sectionName, keyName);
      }
      catch (Exception ex)
      {
        throw;
      }
      return value;
    }

    public void SetValues(string componentName, string sectionName, Dictionary<string, entry> values)
    {
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        _config.SetValues(sectionName, SectionsUtils.ConvertToObjectElement(values));
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    public void Write(string componentName)
    {
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        _config.Write();
      }
      catch (Exception ex)
      {
        throw;
      }
    }

    public List<string> GetValidSections()
    {
      var res = new List<string>();
      
      try
      {
        Global.VALIDSECTIONS.ToList().ForEach(w =>
          {
            res.Add(String.Format("{0}{1}", Char.ToUpper(w[0]), w.Substring(1)));
          });
      }
      catch (Exception ex)
      {
        throw;
      }

      return res;
    }

    public entry GetEntryValue(string componentName, string sectionName, string keyName)
    {
      entry entry = null;
      try
      {
        _config = new global::SellaRix.Implement.ConfigurationManager(Path.Combine(_path, componentName));
        entry = _config.GetEntryValue(sectionName, keyName);
      }
      catch (Exception ex)
      {
        throw;
      }
      return entry;
    }
  }
}
