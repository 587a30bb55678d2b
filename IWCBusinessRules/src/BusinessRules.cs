using IWCBusinessRules;

namespace IBusinessRulesRestService
{
    public class BusinessRules : IWebApiConfig
    {
    }
}
