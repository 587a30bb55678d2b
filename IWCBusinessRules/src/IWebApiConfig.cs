namespace IWCBusinessRules
{
    public interface IWebApiConfig
    {
    }
}
