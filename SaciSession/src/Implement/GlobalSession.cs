using System;
using System.Collections.Generic;
using SaciEntities.Sessions;

namespace SaciSession.Implement
{
    public class GlobalSession
    {
        /// <summary>
        /// Diccionario interno para manejar las sesiones por su <c>guid</c>
        /// </summary>
        private static Dictionary<string, Session> sessions = new Dictionary<string, Session>();

        /// <summary>
        /// Bloqueo de las lecturas, escrituras y recorridos de <c>sessions</c> por los clientes concurrentes
        /// </summary>
        private static readonly object sessionsLock = new object();

        /// <summary>
        /// Metodo para establecer una session en Memoria
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public void setSession(ref SaciEntities.Sessions.Session session)
        {
            lock (sessionsLock)
            {
                if (exists(session))
                {
                    session.timeStamp = sessions[session.guid].timeStamp = DateTime.Now;
                    return;
                }
                if (session.guid == null)
                    session.guid = Guid.NewGuid().ToString();
                else if (session.guid.Length == 0)
                    session.guid = Guid.NewGuid().ToString();

                session.timeStamp = DateTime.Now;
                sessions[session.guid] = session;
            }
        }


        #region "exists"
        /// <summary>
        /// Metodo para checar si existe la llave
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        internal bool exists(SaciEntities.Sessions.Session session) 
        {
            bool exists = false;
            try
            {
                if (sessions[session.guid] != null)
                {
                    exists = true;
                }
            }
            catch (Exception e)
            {
            }
            return exists;
        }
        #endregion

        #region "getSession"
        /// <summary>
        /// Metodo para obtener una session basada en su guid
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public static void getSession(ref SaciEntities.Sessions.Session session)
        {
            try
            {
                lock (sessionsLock)
                {
                    session = sessions[session.guid];
                    session.timeStamp = DateTime.Now;
                    sessions[session.guid] = session;
                }
            }
            catch (KeyNotFoundException kne) {
                session = null;
                throw kne;
                
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region getSessions
        /// <summary>
        /// Metodo que obtiene todas las sessiones existentes
        /// </summary>
        /// <returns></returns>
        public static List<Session> getSessions()
        {
            List<Session> sessionsReturn = new List<Session>();
            try
            {
                lock (sessionsLock)
                {
                    foreach (KeyValuePair<string,Session> sessionBase in sessions) {
                
                        Session session = sessionBase.Value;
                        Session sessionCopy = new Session();
                        sessionCopy.guid = session.guid;
                        sessionCopy.aplication = session.aplication;
                        sessionCopy.timeStamp = session.timeStamp;
                        sessionCopy.ExtensionData = session.ExtensionData;
                        sessionCopy.user = session.user;
                        sessionsReturn.Add(sessionCopy);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return sessionsReturn;
        }
        #endregion

        #region "release"
        /// <summary>
        /// Metodo para la destruccion de una session
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public static bool release(Session session)
        {
            bool reStatus = false;
            try
            {

                lock (sessionsLock)
                {
                    sessions.Remove(session.guid);
                }
                reStatus = true;
            }
            catch (Exception e)
            {
                throw e;
            }
            return reStatus;

        }
        #endregion
    }
}
