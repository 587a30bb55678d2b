namespace DSLCommon
{
    public class CertificadoPublico
    {
    }
}
