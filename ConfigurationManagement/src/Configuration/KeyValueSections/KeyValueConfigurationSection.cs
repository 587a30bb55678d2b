using System;
using System.Configuration;
using ConfigurationManagement.Configuration.Collections;
namespace ConfigurationManagement.Configuration.KeyValueSections
{
    /// <summary>
    /// Seccion del archivo de configuracion. Con esta clase se gestionan secciones del archivo de configucacion
    /// Estas son SectionKeyValues, con una coleccion de elementos "Key=Value".
    /// </summary>
    public abstract class KeyValueConfigurationSection : ConfigurationSection
    {
        public abstract SectionKeyValueCollection ConfigurationSection
        {
            get;
            

        }
        [ConfigurationProperty("description", DefaultValue = "", IsRequired = true)]
        public String Description
        {

            get {  return (String)this["description"]; }
            set{this["description"]=value; }
        }
        /// <summary>
        /// Método que contiene la lógica para comprobar si la configuración está protegida contra la escritura
        /// </summary>
        /// <returns>Siempre false.</returns>
        public override bool IsReadOnly()
        {
            return false;
        }



    }
}
