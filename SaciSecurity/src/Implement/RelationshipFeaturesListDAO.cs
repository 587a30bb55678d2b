using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using DSLCommon;
using SaciReferences.ConfigurationServices;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;

namespace SaciSecurity.Implement
{
    class RelationshipFeaturesListDAO
    {
        static RelationshipFeaturesList fieldRelationshipFeaturesList;

        /// <summary>
        /// Permite la relación entre los proceso de autorización de la seguridad del saci,
        /// administrador documental y los del sistema SAGI
        /// </summary>
        private RelationshipFeaturesList relationshipFeaturesList
        {
            get
            {
                UniqueFieldRelationshipFeaturesList();
                return fieldRelationshipFeaturesList;
            }
        }

        #region "Public Methods"
        /// <summary>
        /// Constructor de la clase RelationshipFeaturesListDAO.
        /// </summary>
        public RelationshipFeaturesListDAO()
        {
            UniqueFieldRelationshipFeaturesList();
        }


        /// <summary>
        /// Recargar las constantes del SAGI
        /// </summary>
        public void reloadRelationshipFeaturesList()
        {
            fieldRelationshipFeaturesList = GetServiceLoaderConfig();
        }


        /// <summary>
        /// Obtiene las constantes asociadas a los procesos asociados al servicio de autorizacón del
        /// administrador documental, para relacionarlos con los procesos del SAGI
        /// </summary>
        /// <param name="aGuid">Guid del Servicio Autorizador</param>
        /// <param name="aIdSystem">Identificador del sistema</param>
        /// <returns></returns>
        public List<RelationshipFeature> getRelationshipFeatureByGuid(String aGuid, String aIdSystem)
        {
            return relationshipFeaturesList.RelationshipFeatures.Where(p => p.GuidFeature.ToUpper() == aGuid.ToUpper() && p.IdSystem == aIdSystem).ToList();
        }
        #endregion

        #region "Procedimientos Privados"
        /// <summary>
        /// Cargar la clase de las constantes del sagi asociado al servicio de autorización.
        /// </summary>
        private void UniqueFieldRelationshipFeaturesList()
        {
            if (fieldRelationshipFeaturesList == null) fieldRelationshipFeaturesList = GetServiceLoaderConfig();
        }

        #endregion

        #region "Procedimientos Estaticos"

        private static void ToggleConfigEncryption(string exeConfigName, string sectionName, bool justProtect)
        {
            try
            {
                // Open the configuration file and retrieve
                // the requested section.
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap()
                {
                    ExeConfigFilename = exeConfigName
                }, ConfigurationUserLevel.None);

                ConfigurationSection section = config.GetSection(sectionName);

                // Decrypting a section that is not encrypted: nothing to do.
                if (!justProtect && !section.SectionInformation.IsProtected)
                    return;
                if (!justProtect && section.SectionInformation.IsProtected)
                {
                    // Remove encryption.
                    section.SectionInformation.UnprotectSection();
                }
                else
                {
                    // Encrypt the section.
                    section.SectionInformation.ProtectSection("RsaProtectedConfigurationProvider");
                }

                // Save the current configuration.
                config.Save();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        private String SerializeToString()
        {

            RelationshipFeature info = new RelationshipFeature
            {
                IdSystem = "Admin",
                DescriptionSystem = "Administrador del Almacén digital",
                GuidFeature = new Guid().ToString(),
                IdProcesoSystem = "24"
            };
            RelationshipFeaturesList relationshipFeatureList = new RelationshipFeaturesList();
            relationshipFeatureList.RelationshipFeatures = new RelationshipFeature[] { info };
            StringWriter stringWriter = new StringWriter();

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RelationshipFeaturesList));

            xmlSerializer.Serialize(stringWriter, relationshipFeatureList);
            return stringWriter.ToString();


        }
   
        RelationshipFeaturesList GetServiceLoaderConfig()
        {
            RelationshipFeaturesList featuresList = null;
            try
            {
                // Cargar los parámetros del SAGI asociados al servicio de Autorización.
                String fileConfigServiceLoader = Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), (String)new ConfigurationClient().GetValue("Security", "AppSettings", "RelationshipFeaturesList"));


                if (!System.IO.File.Exists(fileConfigServiceLoader))
                {

                    Console.WriteLine("No se encontró el archivo de la configuración de la seguridad " + fileConfigServiceLoader);
                    throw new Exception("No se encontró el archivo de la configuración de la seguridad " + fileConfigServiceLoader);
                }

                featuresList = Serializer.DeserializeObject<RelationshipFeaturesList>(ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap()
                {
                    ExeConfigFilename = fileConfigServiceLoader
                }, ConfigurationUserLevel.None).GetSection("RelationshipFeaturesList").SectionInformation.GetRawXml());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return featuresList;
        }


        #endregion
    }
}
