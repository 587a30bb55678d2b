// Stand-in for the third-party accounting SDK services that the session service closes a session's
// companies, tables and interfaces on. It opens nothing: it only records what it is asked to close.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using SaciEntities.Sessions;
using SaciReferences.AdminpaqServices;
using SaciReferences.AdminpaqsdkServices;

namespace AdminpaqServices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AdminpaqServices : IAdminpaqServices, IAdminpaqSDKServices
    {
        /// <summary>What the stand-in was asked to close, one line a call, in order.</summary>
        public static readonly List<string> Closed = new List<string>();

        private static void Record(string call)
        {
            lock (Closed)
                Closed.Add(call);
            Console.WriteLine(call);
        }

        public void empresaCerrar(string guid, int sistema) { Record("empresaCerrar " + guid + " " + sistema); }
        public void Cerrar(string guid, int tabla, int sistema) { Record("Cerrar " + guid + " " + tabla + " " + sistema); }
        public void Destruir(string guid, int tabla, int sistema) { Record("Destruir " + guid + " " + tabla + " " + sistema); }
        public void DestructorInterfazTabla(string guid) { Record("DestructorInterfazTabla " + guid); }
        public void sistemaFinalizar(string guid, int sistema) { Record("sistemaFinalizar " + guid + " " + sistema); }
        public void DestructorComercial(string guid) { Record("DestructorComercial " + guid); }
        public void Destroy(string guid) { Record("Destroy " + guid); }
        public void Release(Session session) { Record("Release " + session.guid); }
    }
}
