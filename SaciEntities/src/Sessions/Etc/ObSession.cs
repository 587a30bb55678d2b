using System.Runtime.Serialization;

namespace SaciEntities.Sessions.Etc
{
    /// <summary>
    /// Datos de trabajo de una sesion: la empresa y su almacen documental
    /// </summary>
    [DataContract]
    public class ObSession
    {
        [DataMember]
        public string Guid { get; set; }

        [DataMember]
        public string Company { get; set; }

        [DataMember]
        public ControlTagSaci ControlTagSaci { get; set; }
    }

    [DataContract]
    public class ControlTagSaci
    {
        /// <summary>
        /// Guid del almacen documental (DSL) de la empresa
        /// </summary>
        [DataMember]
        public string GuidDSL { get; set; }
    }
}
