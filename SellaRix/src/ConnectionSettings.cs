using System.Runtime.Serialization;

namespace SellaRix
{
    /// <summary>
    /// Datos de conexion a un servidor (FTP de entrega o proxy)
    /// </summary>
    [DataContract]
    public class ConnectionSettings
    {
        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Contrasena; la del proxy se guarda cifrada (UtilsCryptography)
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string FolderName { get; set; }
    }
}
