/*
 * Chooses an authorization strategy from the session's application type: root goes to
 * SaciAuthorizationProvider and the other listed types go to ApplicationAuthorizationProvider.
 * SecurityCache sits in front of the strategy. validateAuthorization first looks up the cached
 * decision for the session guid and feature guid. It asks the strategy only on a miss, stores the
 * answer, and turns any denial into an exception.
 */
using System;
using System.Data.Common;
using SaciEntities.Sessions;
using Type = SaciEntities.Sessions.Type;

namespace SaciSecurity.Implement.Authorization
{
    public interface IAuthorizationProvider
    {
        Type getSessionType();
        string getIdSystem();
        bool validateAuthorization(Session session, String Guid);
    }
    /// <summary>
    /// Clase encargada de materializar la interface IAuthorizationProvider de acuerdo al tipo de
    /// session.
    /// </summary>
    public class AuthorizationProvider : IAuthorizationProvider
    {
        protected IAuthorizationProvider authorizationProvider;
        public AuthorizationProvider(Session session)
        {
            authorizationProvider = null;
            // Unlisted types leave the field null. getSessionType then throws
            // NotImplementedException, and the other two methods fail on the null reference.
            switch (session.aplication.type)
            {
                case Type.root:
                    authorizationProvider = new SaciAuthorizationProvider();
                    break;
                case Type.documentalAdmin:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.WF:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.GAdmin:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.service:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.IntegrityCav:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.integratedServices:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.viewer:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
                case Type.add:
                    authorizationProvider = new ApplicationAuthorizationProvider();
                    break;
            }

        }
        /// <summary>
        /// The result is true or an exception, never false. For example, the first call for a
        /// feature misses the cache, the strategy returns true and Autorized is stored. A repeat
        /// call before that entry expires reads Autorized back without asking the strategy.
        /// </summary>
        public Boolean validateAuthorization(Session session, String Guid)
        {
            Boolean val = false;
            TypeSecurityValue isCached = SecurityCache.getfeatureAuthorization(session.guid, Guid);
            if (isCached == TypeSecurityValue.Unknow)
            {
                val = authorizationProvider.validateAuthorization(session, Guid);
                if (val)
                {
                    SecurityCache.setfeatureAuthorization(session.guid, Guid, TypeSecurityValue.Autorized);
                }
                else
                {
                    // Denials are cached as well, so repeat calls keep failing from the cache
                    // until the entry expires.
                    SecurityCache.setfeatureAuthorization(session.guid, Guid, TypeSecurityValue.UnAutorized);
                    throw new Exception("No se tienen permisos para ejecutar el proceso" + Guid);
                }

            }
            else
            {
                val = isCached == TypeSecurityValue.Autorized;
                if (!val) throw new Exception("No se tienen permisos para ejecutar el proceso" + Guid);
            }


            return val;

        }
        public Type getSessionType()
        {
            if (authorizationProvider != null)
                return authorizationProvider.getSessionType();
            else
                throw new NotImplementedException();
        }


        /// <summary>
        /// Unlike getSessionType, there is no null check here, and because it is explicit it is
        /// reachable only through the interface.
        /// </summary>
        string IAuthorizationProvider.getIdSystem()
        {
            return authorizationProvider.getIdSystem();
        }
    }
}
