namespace DSLCommon
{
    public class MetadataDocumentRef
    {
    }
}
