namespace StorageBaseEntities
{
    public class IndexMetadata
    {
    }
}
