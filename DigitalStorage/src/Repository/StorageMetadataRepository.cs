using System.Collections.Generic;
using System.IO;
using System.Linq;
using DigitalStorageRepository.Metadata;
using DSLCommon;
using SaciReferences.ConfigurationServices;

namespace DigitalStorage.Repository
{
    /// <summary>
    /// Metadatos de los documentos guardados de una empresa: cada archivo de su folder guarda los Metadata serializados
    /// </summary>
    public class StorageMetadataRepository : MetadataDocumentFileRepository
    {
        private readonly string _folder;

        public StorageMetadataRepository(string guidDSL)
        {
            _folder = Folder(guidDSL);
        }

        /// <summary>
        /// Folder de los documentos de una empresa: &lt;indexLocationPath&gt;/&lt;guidDSL&gt;
        /// </summary>
        public static string Folder(string guidDSL)
        {
            return Path.Combine((string)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "indexLocationPath"), guidDSL);
        }

        /// <summary>
        /// Los metadatos del archivo (un renglon de una busqueda, o &lt;guid&gt;.xml); null si la empresa no lo tiene
        /// </summary>
        public override Metadata GetResult<TParameter>(TParameter parametros)
        {
            string file = Path.Combine(_folder, parametros.ToString());
            return File.Exists(file) ? Serializer.DeserializeObject<Metadata>(File.ReadAllText(file)) : null;
        }

        /// <summary>
        /// Los metadatos de cada archivo de una lista
        /// </summary>
        public override IEnumerable<Metadata> GetResults<TParameter>(TParameter parametros)
        {
            return ((IEnumerable<string>)parametros).Select(GetResult).ToList();
        }
    }
}
