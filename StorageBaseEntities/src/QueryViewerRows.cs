using System.Collections.Generic;

namespace StorageBaseEntities
{
    /// <summary>
    /// Resultado de una busqueda en el almacen de una empresa: los archivos de los documentos que cumplen
    /// </summary>
    public class QueryViewerRows
    {
        public List<string> rows { get; set; } = new List<string>();
    }
}
