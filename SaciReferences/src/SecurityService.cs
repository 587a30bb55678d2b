using System;
using System.ServiceModel;
using SaciEntities.Sessions;

namespace SaciReferences.SecurityService
{
    /// <summary>
    /// Proxy del servicio de seguridad (SaciSecurity.ISecurityServices)
    /// </summary>
    [ServiceContract]
    public interface ISecurityServices
    {
        [OperationContract]
        Session Login(Session session);

        [OperationContract]
        bool Authorize(string guidSession, Guid guidFeature);
    }

    public class SecurityServicesClient : ClientBase<ISecurityServices>, ISecurityServices
    {
        public Session Login(Session session)
        {
            return Channel.Login(session);
        }

        public bool Authorize(string guidSession, Guid guidFeature)
        {
            return Channel.Authorize(guidSession, guidFeature);
        }
    }
}
