/*
 * Authorization strategy for every non-root type. It grants every feature and reports type service
 * and system Comercial, whatever the real application type is.
 */
using SaciEntities.Sessions;

namespace SaciSecurity.Implement.Authorization
{
    public class ApplicationAuthorizationProvider : IAuthorizationProvider
    {
        bool IAuthorizationProvider.validateAuthorization(Session session, string Guid)
        {
            return true;
        }

        Type IAuthorizationProvider.getSessionType()
        {
            return Type.service;
        }

        string IAuthorizationProvider.getIdSystem() {
            return "Comercial";
        }
    }
}
