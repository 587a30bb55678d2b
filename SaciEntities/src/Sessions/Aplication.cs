using System.Runtime.Serialization;

namespace SaciEntities.Sessions
{
    [DataContract]
    public class Aplication
    {
        [DataMember]
        public Type type { get; set; }
    }
}
