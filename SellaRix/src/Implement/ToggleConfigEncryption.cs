using System;
using System.Configuration;

namespace SellaRix.Implement
{
    /// <summary>
    /// Clase Para encriptar o Desencriptar Configuraciones
    /// </summary>
    public static class ToggleConfigEncryption
    {
        /// <summary>
        /// Función para encriptar y desencriptar configuraciones
        /// </summary>
        /// <param name="exeConfigName">Ruta del archivo .Config</param>
        /// <param name="sectionName">Nombre de la Sección que se desea Encriptar/Desencriptar</param>
        /// <param name="justProtect">Indica que se desea encriptar por lo que el valor debe ser
        /// TRUE (Encriptar), FALSE (Desencriptar)</param>
        public static void Encryption(string exeConfigName, string sectionName, bool justProtect)
        {
            try
            {
                var configFile = new ExeConfigurationFileMap {ExeConfigFilename = exeConfigName};
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(configFile, ConfigurationUserLevel.None);
                
                var section = config.GetSection(sectionName);
                // desencriptar una sección que no está encriptada: no hay nada que hacer
                if (!justProtect && !section.SectionInformation.IsProtected)
                    return;
                if (!justProtect && section.SectionInformation.IsProtected)
                {
                    section.SectionInformation.UnprotectSection();
                }
                else
                {
                    section.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                }
                config.Save();
            }
            catch (Exception ex)
            {
               Console.WriteLine(ex.Message);
               throw;
            }
        }

    }
}
