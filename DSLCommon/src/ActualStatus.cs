namespace DSLCommon
{
    public class ActualStatus
    {
    }
}
