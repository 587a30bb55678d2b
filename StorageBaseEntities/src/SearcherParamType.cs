namespace StorageBaseEntities
{
    /// <summary>
    /// Union de los terminos de una busqueda
    /// </summary>
    public enum SearcherParamType
    {
        AND
    }
}
