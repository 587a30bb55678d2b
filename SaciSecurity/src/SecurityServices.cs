/*
 * Exposes login, release and authorization as a WCF service contract. Login and Release pick an
 * authenticator from the session's application type and keep a remote session store in step
 * through SessionServicesClient. Authorize loads the stored session by guid and checks the feature
 * through AuthorizationProvider and its cache. Login and Release turn errors into SOAP receiver
 * faults, while Authorize rethrows them unchanged.
 */
using System;
using SaciEntities.Sessions;
using SaciSecurity.Implement.Authorization;
using SaciReferences.SessionsServices;
using System.Xml;
using SaciSecurity.Implement.Authentication;

namespace SaciSecurity
{
    [System.ServiceModel.ServiceContract]
    interface ISecurityServices
    {

        [System.ServiceModel.OperationContract]
        Session Login(Session session);

        [System.ServiceModel.OperationContract]
        void Release(Session session);

        [System.ServiceModel.OperationContract]
        Boolean Authorize(String guidSession, Guid guidFeature);
    }

    public class SecurityServices : ISecurityServices
    {
        /// <summary>
        /// Web method para realizar loging
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
       Session ISecurityServices.Login(SaciEntities.Sessions.Session session)
        {

            try
            {
                IAuthenticatorProvider authenticatorProvider = new AuthenticatorProvider(session);
                // Login may assign a new guid, and a credential error stops the flow here before
                // the remote store is touched.
                authenticatorProvider.Login(ref session);
                SessionServicesClient conIntegrity = new SessionServicesClient();
                // The session returned by the store replaces the local one and is what the caller
                // receives.
                session = conIntegrity.SetSession(session);
                conIntegrity.Close();

            }
            catch (System.Exception e)
            {
                // Only the original error's message survives; the fault detail is an empty
                // XmlDocument.
                throw new System.Web.Services.Protocols.SoapException(e.Message, //the message inside the exception
                        System.Web.Services.Protocols.Soap12FaultCodes.ReceiverFaultCode, //the faultcode
                        "SACi", //the source application
                        new XmlDocument());
                
            }
            return session;
        }
        /// <summary>
        /// Web method para liberar una sesión.
        /// </summary>
        /// <param name="session"></param>
        void ISecurityServices.Release(Session session)
        {
            // Each step below has its own try, so a failing step does not stop the remote Release.
            // errorflag records any failure, and msgError keeps only the last message.
            int errorflag = 0;
            String msgError = "";
            try
            {
                SessionServicesClient conIntegrity = new SessionServicesClient();
                try
                {
                    // The stored session supplies the application type used to choose the
                    // authenticator. If it cannot be loaded, the local release is skipped but the
                    // remote Release still runs with the session as received.
                    session = conIntegrity.GetSession(session);
                }
                catch (Exception e)
                {
                    errorflag = 1;
                    msgError = e.Message;
                }
                if (errorflag == 0)
                {
                    try
                    {
                        IAuthenticatorProvider authenticatorProvider = new AuthenticatorProvider(session);
                        authenticatorProvider.Release(ref session);
                    }
                    catch (Exception e)
                    {
                        errorflag = 1;
                        msgError = e.Message;
                    }

                }
                try
                {
                    conIntegrity.Release(session);
                    conIntegrity.Close();
                }
                catch (Exception e)
                {
                    errorflag = 1;
                    msgError = e.Message;
                }
            }
            catch (Exception)
            {
                // Reached only when creating the client fails; the flag is set but no message is
                // recorded.
                errorflag = 1;
            }

            if (errorflag == 1)
            {
                // The fault detail holds only an XML declaration and an empty ErrorSession root
                // element.
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
                doc.AppendChild(xmldecl);
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);

                throw new System.Web.Services.Protocols.SoapException( msgError, //the message inside the exception
                        System.Web.Services.Protocols.Soap12FaultCodes.ReceiverFaultCode, //the faultcode
                        "SACi", //the source application
                        doc);
            }

        }
        /// <summary>
        /// Autoriza la sesión que me pasan por parametro si tiene o no permisos ejecutar el proceso asociado al el guid
        /// del feature guidFeature que me pasan por parametro.
        /// </summary>
        /// <param name="guidSession">guid de la sesión</param>
        /// <param name="guidFeature">guid del feature</param>
        /// <returns></returns>
        Boolean ISecurityServices.Authorize(string guidSession, Guid guidFeature)
        {
            try
            {
                // Only the guid is known at this point; the full session, with its application
                // type, comes from the store.
                Session session = new Session() { guid = guidSession };
                SessionServicesClient conIntegrity = new SessionServicesClient();
                session = conIntegrity.GetSession(session);
                conIntegrity.Close();

                IAuthorizationProvider authorizationProvider = new AuthorizationProvider(session);
                // The return value is ignored because a denial throws, so reaching the return
                // below means the feature was authorized.
                authorizationProvider.validateAuthorization(session, guidFeature.ToString());


            }
            catch (System.Exception e)
            {
                    throw e;

            }
            return true;
        }
    }
}
