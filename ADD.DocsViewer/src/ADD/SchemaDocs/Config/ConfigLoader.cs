/*
 * Reads a schema configuration (JSON file, Data/Config/<TipoDocumento>.json) into ContentConfig.
 */
using System.IO;
using Newtonsoft.Json;

namespace ADD.SchemaDocs.Config
{
    public class ConfigLoader
    {
        public SchemaConfig ContentConfig { get; private set; }

        public void LoadConfig(string docSchemaConfig)
        {
            ContentConfig = JsonConvert.DeserializeObject<SchemaConfig>(File.ReadAllText(docSchemaConfig));
        }
    }
}
