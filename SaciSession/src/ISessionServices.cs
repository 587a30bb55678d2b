using System;
using System.Collections.Generic;
using System.ServiceModel;
using SaciSession.Implement;
using SaciEntities.Sessions;
using SaciReferences.FiscalDocStyleService;
using SaciEntities.Sessions.Etc;

namespace SaciSession
{
    [ServiceContract]
    [SessionGarbage]
    public interface ISessionServices
    {
        /// <summary>
        /// Metodo basico para correr y validar que el servico esta corriendo adecuadamente
        /// </summary>
        [OperationContract]
        void Ping();
        /// <summary>
        /// Metodo que obtiene todas las sessiones
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        List<Session> GetSessions();
        /// <summary>
        /// Metodo que establece un valor en la session
        /// </summary>
        /// <param name="guid">title="Guid Session"</param>
        /// <param name="name">title="Llave a guardar en la session"</param>
        /// <param name="value">title="Valor a establecer en la session"</param>
        [OperationContract]
        void SetValue(Session session, string name, string value);

        [OperationContract]
        void SetValueExt(Session session, string name, string value);
        
        /// <summary>
        /// Metodo que obtiene el valor de la session
        /// </summary>
        /// <param name="guid">title="Guid Session"</param>
        /// <param name="name">title="Llave a obtener de la sesion"</param>
        /// <returns></returns>
        [OperationContract]
        string GetValue(Session session, string name);

        [OperationContract]
        string GetValueExt(Session session, string name, int chunk);

        [OperationContract]
        void RemoveValue(string strsession, string name);

        [OperationContract]
        int GetValueLength(Session session, string name);

        [OperationContract]
        List<string> GetValues(Session session);

        /// <summary>
        /// Metodo que establece una session
        /// </summary>
        /// <returns>Session</returns>
        [OperationContract]
        Session SetSession(Session session);
        /// <summary>
        /// Metodo para destruir una session
        /// </summary>
        [OperationContract]
        void Release(Session session);

        [OperationContract]
        Session GetSession(Session session);

        [OperationContract]
        void SetValueObSession(Session session, String name, ObSession value);

        [OperationContract]
        ObSession GetValueObSession(Session session, string name);

    }
}
