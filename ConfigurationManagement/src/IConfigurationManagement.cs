/*
 * Declares the operations behind a fixed interface GUID: loading, reading, setting, writing and
 * reloading configuration per component and section, and listing valid sections and types as
 * strings.
 */
using System;
using System.Runtime.InteropServices;

namespace ConfigurationManagement
{
    /// <summary>
    /// This GUID is the interface's COM identity, so changing it breaks existing COM clients.
    /// </summary>
    [Guid("694C1820-04B6-4988-928F-FD858B95C880")]
    public interface IConfigurationManagement
    {
        
        void Load(string componentName);

        string GetValues(string componentName, string sectionName);

        string GetValueToString(string componentName, string sectionName, string keyName);

        string GetValue(string componentName, string sectionName, string keyName);

        void Write(string componentName);

        void SetValues(string componentName, string sectionName, string values);

        void Reload(string componentName);

        string GetValidSections();

        void SetValue(string componentName, string sectionName, string keyName, string value);

        string GetValidTypes();

      
    }



}
