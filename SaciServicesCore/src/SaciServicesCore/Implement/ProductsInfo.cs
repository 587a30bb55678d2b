using SaciEntities.Saci;
using SaciServices.Implement;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace SaciServicesCore.Implement
{
    /// <summary>
    /// Entity to be used in the Product List Information, using the structure RPC (specify in the tag, XmlSerializerFormat).
    /// </summary>
    [DataContract, XmlSerializerFormat(Style = OperationFormatStyle.Rpc)]
    public class ProductsInfo
    {
        /// <summary>
        /// Initialize this entity with the loading information on the session for general products. 
        /// </summary>
        public ProductsInfo()
        {
            // Create a new list of products.
            this.services = new List<Service>();
            // Verify the current loading on the session, providing in the construction of the list of products.
            foreach (Service service in ProductsInfoDAO.ReadLoadingInfoToSaciSession().Services)
            {
                services.Add(service);
            }
        }
        /// <summary>
        /// Information of the anchor of the setter-getter.
        /// </summary>
        [DataMember(Name = "services")]
        public List<Service> services
        {
            get;
            set;
        }
    }
}
