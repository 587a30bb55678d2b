using System.Runtime.Serialization;

namespace DSLCommon.Utilities
{
    /// <summary>
    /// Archivo entregado: su nombre y su contenido (en bytes o en base 64)
    /// </summary>
    [DataContract]
    public class FileData
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public byte[] FileContent { get; set; }

        [DataMember]
        public string FileContentB64 { get; set; }
    }
}
