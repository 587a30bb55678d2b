namespace DSLCommon
{
    public class DocumentRef
    {
    }
}
