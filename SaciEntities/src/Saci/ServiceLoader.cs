using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SaciEntities.Saci
{
    /// <summary>
    /// Servicios que carga el host, guardados en la sesion "ServiceLoader" bajo la llave "serviceLoader"
    /// </summary>
    [DataContract]
    public class ServiceLoader
    {
        public ServiceLoader()
        {
            Services = new List<Service>();
        }

        [DataMember]
        public List<Service> Services { get; set; }
    }

    [DataContract]
    public class Service
    {
        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string url { get; set; }
    }
}
