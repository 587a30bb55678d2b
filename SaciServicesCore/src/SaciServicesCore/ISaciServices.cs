using System.ServiceModel;
using SaciServicesCore.Implement;

namespace SaciServicesCore
{
    /// <summary>
    /// Server side definition. 
    /// When a ServiceContractAttribute is attached to an interface, it means the contract defined can be implemented by any type.
    /// The developer is required to apply an OperationContractAttribute to each method defined in the contract.
    /// </summary>
    [ServiceContract]
    public interface ISaciServices
    {
        /// <summary>
        /// Ping operation
        /// Nothing return.
        /// </summary>.
        [OperationContract]
        void Ping();
        /// <summary>
        /// Get the union of all assembly to a specific Service use in the enrollments on the loader.
        /// </summary>
        /// <returns>The products loaded in the session.</returns>
        [OperationContract]
        ProductsInfo GetProducts();
        /// <summary>
        /// Get the version of the Assembly Saci Services.
        /// </summary>
        /// <returns>The version defined in respective classes.</returns>
        [OperationContract]
        ApplicationInfo GetApplicationInfo();
    }
}
