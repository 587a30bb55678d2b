namespace DSLCommon
{
    public class HeaderPublicCert
    {
    }
}
