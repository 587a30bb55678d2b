using System;
using SaciServicesCore.Implement;

namespace SaciServicesCore
{
    /// <summary>
    /// Contract of the assembly Saci Services to get a entity of the product who it`s running.
    /// This assembly give the information of the product to System Management or not. 
    /// </summary>
    public class SaciServices : ISaciServices
    {

        void ISaciServices.Ping()
        {
            throw new NotSupportedException();
        }

        ProductsInfo ISaciServices.GetProducts()
        {
            return new ProductsInfo();
        }

        ApplicationInfo ISaciServices.GetApplicationInfo()
        {
            return new ApplicationInfo();
        }
    }
}
