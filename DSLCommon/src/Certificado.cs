namespace DSLCommon
{
    public class Certificado
    {
    }
}
