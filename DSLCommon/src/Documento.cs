namespace DSLCommon
{
    public class Documento
    {
    }
}
