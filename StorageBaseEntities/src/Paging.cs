namespace StorageBaseEntities
{
    public class Paging
    {
    }
}
