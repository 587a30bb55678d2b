using System.ServiceModel;

namespace SaciReferences.ConfigurationServices
{
    /// <summary>
    /// Proxy del servicio de configuracion (SellaRix.IConfiguration)
    /// </summary>
    [ServiceContract]
    public interface IConfiguration
    {
        [OperationContract]
        object GetValue(string componentName, string sectionName, string keyName);
    }

    public class ConfigurationClient : ClientBase<IConfiguration>, IConfiguration
    {
        public object GetValue(string componentName, string sectionName, string keyName)
        {
            return Channel.GetValue(componentName, sectionName, keyName);
        }
    }
}
