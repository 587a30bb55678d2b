namespace DSLCommon.SQLStorage
{
    public enum DataType
    {
        Documentos,
        Otros
    }
}
