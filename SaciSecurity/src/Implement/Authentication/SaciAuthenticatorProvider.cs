/*
 * Root-session authenticator that checks no credentials. Login only replaces an empty-string guid
 * with a new one and leaves a null guid as it is.
 */
using System;
using System.Data.Common;
using SaciEntities.Sessions;

namespace SaciSecurity.Implement.Authentication
{
    public class SaciAuthenticatorProvider : IAuthenticatorProvider
    {

        void IAuthenticatorProvider.Login(ref Session session)
        {
            if ((session.guid != null) && (session.guid.Length == 0)) session.guid = Guid.NewGuid().ToString();
        }
        void IAuthenticatorProvider.Release(ref Session session)
        {

        }
    }
}
