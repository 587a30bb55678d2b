/*
 * Picks an authentication strategy from the session's application type and wraps it. Root sessions
 * go to SaciAuthenticatorProvider, viewer and add go to AddAuthenticatorProvider, and the other
 * listed types go to ApplicationAuthenticatorProvider. Login delegates to that strategy and logs
 * the outcome with the caller's IP. Release clears the session's security cache before it
 * delegates.
 */
using System;
using SaciEntities.Sessions;
using Type = SaciEntities.Sessions.Type;

namespace SaciSecurity.Implement.Authentication
{
    /// <summary>
    /// Contract shared by the concrete providers; Login may set session.guid, and Login reports
    /// failure only by throwing.
    /// </summary>
    public interface IAuthenticatorProvider
    {
        void Login(ref Session session);
        void Release(ref Session session);
    }

    /// <summary>
    /// Clase encargada de materializar la interface IAuthenticaterProvider de acuerdo al tipo de
    /// session.
    /// </summary>
    public class AuthenticatorProvider : IAuthenticatorProvider
    {
        private IAuthenticatorProvider authenticatorProvider;
        private User _user = new User();

        public AuthenticatorProvider(Session session)
        {
            authenticatorProvider = null;
            // A type that matches no case leaves the field null, so a later Login or Release fails
            // with a NullReferenceException.
            switch (session.aplication.type)
            {

                case Type.root:

                    authenticatorProvider = new SaciAuthenticatorProvider();
                    break;

                case Type.service:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;
                case Type.documentalAdmin:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;
                case Type.WF:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;
                case Type.GAdmin:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;

                case Type.IntegrityCav:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;
                case Type.integratedServices:
                    authenticatorProvider = new ApplicationAuthenticatorProvider();
                    break;

                case Type.viewer:
                    authenticatorProvider = new AddAuthenticatorProvider();
                    break;

                case Type.add:

                    authenticatorProvider = new AddAuthenticatorProvider();
                    break;
            }
        }


        public User User
        {
            get
            {
                return this._user;
            }
        }

        void IAuthenticatorProvider.Login(ref Session session)
        {

           // The address is read from the current WCF operation context before the try. This
           // requires a WCF call in progress, and a failure here is neither caught nor logged.
           String direccionIP=(System.ServiceModel.OperationContext.Current.IncomingMessageProperties[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name] as System.ServiceModel.Channels.RemoteEndpointMessageProperty).Address;
            try
            {
                authenticatorProvider.Login(ref session);
                NormeFen.Logger.Write(new NormeFen.LogEntry("Login exitoso del usuario \"" + session.user.name + "\" IP:" + direccionIP, "Trace", 1, 1, NormeFen.TraceEventType.Verbose, "SaciSecuryty"));
            }
            catch (Exception ex)
            {
                // Failures are logged with the user name and IP but no password, then rethrown so
                // the caller still gets the error.
                NormeFen.Logger.Write(new NormeFen.LogEntry("Error en login del usuario \"" + session.user.name + "\" IP:" + direccionIP, "Exception", 1, 1, NormeFen.TraceEventType.Information, "SaciSecuryty"));
                throw ex;
            }


        }

        void IAuthenticatorProvider.Release(ref Session session)
        {
            // Cached authorizations are dropped first, so they are gone even if the delegate's
            // Release throws.
            SecurityCache.release(session.guid);
            authenticatorProvider.Release(ref session);
        }
    }
}
