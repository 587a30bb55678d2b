namespace StorageBaseEntities
{
    public class IndexSecurityMember
    {
    }
}
