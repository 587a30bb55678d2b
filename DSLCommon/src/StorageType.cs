namespace DSLCommon.SQLStorage
{
    public enum StorageType
    {
        Default,
        postgresql,
        Metadata,
        Content
    }
}
