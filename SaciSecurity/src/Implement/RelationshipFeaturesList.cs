using System;
using System.Configuration;
using System.Xml.Serialization;

namespace SaciSecurity.Implement
{
    [Serializable]
    public class RelationshipFeaturesList : NameValueFileSectionHandler
    {
        #region Public Properties
        /// <summary>
        /// Permite acceder a la configuraciones relacionadas con los procesos de autorización
        /// del sistema documental y
        /// del sistema SAGI
        /// </summary>
        public RelationshipFeature[] RelationshipFeatures { get; set; }

        #endregion


    }
}
