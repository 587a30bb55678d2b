namespace DSLCommon
{
    public class CertificateInfo
    {
    }
}
