using System.ServiceModel;
using SaciEntities.Sessions;
using SaciEntities.Sessions.Etc;

namespace SaciReferences.SessionsServices
{
    /// <summary>
    /// Proxy del servicio de sesiones (SaciSession.ISessionServices)
    /// </summary>
    [ServiceContract]
    public interface ISessionServices
    {
        [OperationContract]
        string GetValue(Session session, string name);

        [OperationContract]
        Session SetSession(Session session);

        [OperationContract]
        void Release(Session session);

        [OperationContract]
        Session GetSession(Session session);

        [OperationContract]
        ObSession GetValueObSession(Session session, string name);
    }

    public class SessionServicesClient : ClientBase<ISessionServices>, ISessionServices
    {
        public string GetValue(Session session, string name)
        {
            return Channel.GetValue(session, name);
        }

        public Session SetSession(Session session)
        {
            return Channel.SetSession(session);
        }

        public void Release(Session session)
        {
            Channel.Release(session);
        }

        public Session GetSession(Session session)
        {
            return Channel.GetSession(session);
        }

        public ObSession GetValueObSession(Session session, string name)
        {
            return Channel.GetValueObSession(session, name);
        }
    }
}
