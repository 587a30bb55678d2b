namespace StorageBaseEntities
{
    public class SortFieldType
    {
    }
}
