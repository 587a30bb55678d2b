namespace StorageBaseEntities
{
    public class Index
    {
    }
}
