using System.ServiceModel;

namespace SaciReferences.AdminpaqServices
{
    /// <summary>
    /// Proxy de los servicios del SDK contable de terceros (empresas, tablas e interfaz comercial abiertas por sesion)
    /// </summary>
    [ServiceContract]
    public interface IAdminpaqServices
    {
        [OperationContract]
        void empresaCerrar(string guid, int sistema);

        [OperationContract]
        void Cerrar(string guid, int tabla, int sistema);

        [OperationContract]
        void Destruir(string guid, int tabla, int sistema);

        [OperationContract]
        void DestructorInterfazTabla(string guid);

        [OperationContract]
        void sistemaFinalizar(string guid, int sistema);

        [OperationContract]
        void DestructorComercial(string guid);

        [OperationContract]
        void Destroy(string guid);
    }

    public class AdminpaqServicesClient : ClientBase<IAdminpaqServices>, IAdminpaqServices
    {
        public void empresaCerrar(string guid, int sistema)
        {
            Channel.empresaCerrar(guid, sistema);
        }

        public void Cerrar(string guid, int tabla, int sistema)
        {
            Channel.Cerrar(guid, tabla, sistema);
        }

        public void Destruir(string guid, int tabla, int sistema)
        {
            Channel.Destruir(guid, tabla, sistema);
        }

        public void DestructorInterfazTabla(string guid)
        {
            Channel.DestructorInterfazTabla(guid);
        }

        public void sistemaFinalizar(string guid, int sistema)
        {
            Channel.sistemaFinalizar(guid, sistema);
        }

        public void DestructorComercial(string guid)
        {
            Channel.DestructorComercial(guid);
        }

        public void Destroy(string guid)
        {
            Channel.Destroy(guid);
        }
    }
}
