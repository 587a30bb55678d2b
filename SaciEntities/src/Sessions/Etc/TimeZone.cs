using System.Runtime.Serialization;

namespace SaciEntities.Sessions.Etc
{
    [DataContract]
    public class TimeZone
    {
        /// <summary>
        /// Diferencia en horas respecto de UTC
        /// </summary>
        [DataMember]
        public int offset { get; set; }
    }
}
