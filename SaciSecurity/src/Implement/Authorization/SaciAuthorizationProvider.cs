/*
 * Authorization strategy for root sessions: every feature is granted, the session type is root and
 * the system id is Saci.
 */
using SaciEntities.Sessions;

namespace SaciSecurity.Implement.Authorization
{
    public class SaciAuthorizationProvider : IAuthorizationProvider
    {
        bool IAuthorizationProvider.validateAuthorization(Session session, string Guid)
        {
            return true;
        }

        Type IAuthorizationProvider.getSessionType()
        {
            return Type.root;
        }

        public string getIdSystem() {
            return "Saci";
        }
    }



}
