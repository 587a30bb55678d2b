using System.Runtime.Serialization;
using System.ServiceModel;

namespace SaciServicesCore.Implement
{
    /// <summary>
    /// Entity to be used in the Application Information, using the structure RPC (specify in the tag, XmlSerializerFormat).
    /// </summary>
    [DataContract, XmlSerializerFormat(Style = OperationFormatStyle.Rpc)]
    public class ApplicationInfo
    {
        /// <summary>
        /// Initialize this entity with the information of the assembly using the class AssemblyDAO. 
        /// </summary>
        public ApplicationInfo()
        {
            // Verify the current version of the assembly.
            AssemblyDAO assemblyDAO = new AssemblyDAO();
            version = assemblyDAO.GetVersionInfo();
        }
        /// <summary>
        /// Information of the anchor of the setter-getter.
        /// </summary>
        [DataMember(Name = "guid")]
        public string guid
        {
            get;
            set;
        }
        /// <summary>
        /// Information of the version of the application.
        /// </summary>
        [DataMember(Name = "version")]
        public string version
        {
            get;
            set;
        }
    }
}
