using SaciReferences.ConfigurationServices;

namespace DigitalStorage
{
    /// <summary>
    /// Tipo de almacen de los documentos
    /// </summary>
    public static class StorageTypeList
    {
        /// <summary>
        /// Nombre del almacen de la empresa o de la empresa de la sesion ("Lucene" u otro): la llave storageName del
        /// componente DigitalStorage. Los dos nombres leen el mismo almacen.
        /// </summary>
        public static string getActualStorageName(string guid, string type, bool refresh)
        {
            return (string)new ConfigurationClient().GetValue("DigitalStorage", "AppSettings", "storageName");
        }
    }
}
