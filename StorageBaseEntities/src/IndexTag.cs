namespace StorageBaseEntities
{
    public class IndexTag
    {
    }
}
