namespace StorageBaseEntities
{
    /// <summary>
    /// Referencia entre documentos del almacen: el guid del documento relacionado y su comentario
    /// </summary>
    public class DocumentRef
    {
        public string Guid { get; set; }

        public string Comment { get; set; }
    }
}
