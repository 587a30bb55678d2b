namespace DSLCommon.CFDI
{
    public class Acuse
    {
    }
}
