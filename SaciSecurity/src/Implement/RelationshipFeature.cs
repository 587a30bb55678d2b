/*
 * Serializable data holder that links a feature guid to a system, a process of that system, a
 * description and an integer permission type. RelationshipFeaturesList exposes an array of these.
 * The class has no logic beyond plain get and set properties.
 */
using System;

namespace SaciSecurity.Implement
{
    /// <summary>
    /// Admnistrador de las autorizaciones del medio de información económica
    /// </summary>
    [Serializable]
    public class RelationshipFeature
    {

        #region Public Properties
        private String idSystem;
        /// <summary>
        /// Each setter stores its value as given, with no null, empty or format checks.
        /// </summary>
        public String IdSystem
        {
            get
            {
                return idSystem;
            }
            set
            {
                this.idSystem = value;
            }
        }

        private String idProcesoSystem;
        public String IdProcesoSystem
        {
            get
            {
                return this.idProcesoSystem;
            }
            set
            {
                this.idProcesoSystem = value;
            }
        }

        private String descriptionSystem;
        public String DescriptionSystem
        {
            get
            {
                return this.descriptionSystem;
            }
            set
            {
                this.descriptionSystem = value;
            }
        }


        private String guidFeature;
        public String GuidFeature
        {
            get
            {
                return this.guidFeature;
            }
            set
            {
                this.guidFeature = value; 
            }
        }

        /// <summary>
        /// This is a plain integer with no range check, and nothing in this class gives its values
        /// a meaning.
        /// </summary>
        private Int32 typePermission; 
        public Int32 TypePermission
        {
            get
            {
                return this.typePermission;
            }
            set
            {
                this.typePermission = value;
            }
        }
       #endregion
    }    

}
