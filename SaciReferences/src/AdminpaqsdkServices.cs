using System.ServiceModel;
using SaciEntities.Sessions;

namespace SaciReferences.AdminpaqsdkServices
{
    /// <summary>
    /// Proxy del servicio SDK contable de terceros: libera lo abierto por una sesion
    /// </summary>
    [ServiceContract]
    public interface IAdminpaqSDKServices
    {
        [OperationContract]
        void Release(Session session);
    }

    public class AdminpaqSDKServicesClient : ClientBase<IAdminpaqSDKServices>, IAdminpaqSDKServices
    {
        public void Release(Session session)
        {
            Channel.Release(session);
        }
    }
}
