using System;
using System.Collections.Generic;
using System.ServiceModel;


namespace SellaRix
{

    /// <summary>
    /// Contrato que se expone para obtener las configuraciones
    /// </summary>
    [ServiceContract()]
    public interface IConfiguration
    {
        #region Methods Using Cache

        /// <summary>
        /// Load and Save configurations of specific component in Cache
        /// </summary>
        /// <param name="componentName">Component's name to load</param>
        [OperationContract]
        void Load(String componentName);

        /// <summary>
        /// Get All Values in a specific section and application
        /// </summary>
        /// <param name="componentName">Component's name where the element is</param>
        /// <param name="sectionName"> Section's name from config file to get</param>
        /// <returns>All values in an object dictionary</returns>
        [OperationContract]
        Dictionary<string, entry> GetValues(String componentName, String sectionName);

        /// <summary>
        /// Get the value of a specific variable or key to string
        /// </summary>
        /// <param name="componentName">Component's name where the element is</param>
        /// <param name="sectionName">Section's name from config file to get</param>
        /// <param name="keyName">Key's Name to be got</param>
        /// <returns>Value in string format of the key</returns>
        [OperationContract]
        string GetValueToString(String componentName, string sectionName, String keyName);

        /// <summary>
        /// Get the value of a specific variable or key to an object (deserialized)
        /// </summary>
        /// <param name="componentName">Component's name where the element is</param>
        /// <param name="sectionName">Section's name from config file to get</param>
        /// <param name="keyName">Key's Name to be got</param>
        /// <returns>Value as an object from the key</returns>
        [OperationContract]
        object GetValue(String componentName, string sectionName, String keyName);

        /// <summary>
        /// Save a changes in configfiles of the componente that was loaded in cache
        /// </summary>
        /// <param name="componentName">Component's Name to be saved</param>
        [OperationContract]
        void Write(String componentName);

        /// <summary>
        /// Set a Section Values in cache before to write to file
        /// </summary>
        /// <param name="componentName">Component's name to be set the values</param>
        /// <param name="sectionName">Section's name from config file to get</param>
        /// <param name="values">Array of Values to be stored in cache</param>
        [OperationContract]
        void SetValues(String componentName, string sectionName, Dictionary<string, entry> values);
        
        /// <summary>
        /// Upload all the configuration from the Cache and load in memory
        /// </summary>
        /// <param name="componentName">The componente name to reload</param>
        [OperationContract]
        void Reload(String componentName);

        /// <summary>
        /// Get the names of the sections that can be managed
        /// </summary>
        /// <returns>List of valid section names</returns>
        [OperationContract]
        List<string> GetValidSections();
        #endregion

        #region Methods without Cache

        /// <summary>
        /// Get the complete entry of a specific variable or key
        /// </summary>
        /// <param name="componentName">Component's name where the element is</param>
        /// <param name="sectionName">Section's name from config file to get</param>
        /// <param name="keyName">Key's Name to be got</param>
        /// <returns>Entry of the key</returns>
        [OperationContract]
        entry GetEntryValue(String componentName, string sectionName, String keyName);
        #endregion
    }
}
