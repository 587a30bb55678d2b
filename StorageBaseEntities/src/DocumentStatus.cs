namespace StorageBaseEntities
{
    public class DocumentStatus
    {
    }
}
