namespace StorageBaseEntities
{
    public class IndexInfo
    {
    }
}
