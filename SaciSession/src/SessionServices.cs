/*
 * Each contract operation is forwarded to the shared session store. Session lifecycle calls go
 * straight to the static GlobalSession dictionary. Value calls create a new SessionDAO per call,
 * which looks the session up by guid, refreshing its timestamp, and turns any failure into a
 * SoapException. A client must call SetSession first, because value calls only find sessions
 * already registered in that dictionary.
 */
using SaciSession.Implement;
using System.Collections.Generic;
using System.ServiceModel;
using SaciEntities.Sessions;
using SaciReferences.AdminpaqServices;
using SaciReferences.FiscalDocStyleService;
using SaciEntities.Sessions.Etc;


namespace SaciSession
{
    public class SessionServices : ISessionServices
    {
        #region Global session
        public static GlobalSession globalSession = new GlobalSession();
        #endregion
        #region Override methods
        void ISessionServices.Ping()
        {
        }

        /// <summary>
        /// setSession works on the session by ref. If the guid is already stored, only its
        /// timestamp is refreshed. Otherwise a null or empty guid is replaced with a new one, and
        /// the instance is stored under that guid. The returned object carries the guid the client
        /// must send on later calls.
        /// </summary>
        Session ISessionServices.SetSession(Session session)
        {
            GlobalSession globalSession = new GlobalSession();
            globalSession.setSession(ref session);
            return session;
        }

        /// <summary>
        /// Only the dictionary entry is removed here, with none of the remote cleanup done by
        /// SessionDAO.Release.
        /// </summary>
        void ISessionServices.Release(Session session)
        {
            GlobalSession.release(session);
        }

        /// <summary>
        /// getSession replaces its ref argument with the stored instance and throws
        /// KeyNotFoundException for an unknown guid. Passing a fresh Session that holds only the
        /// guid leaves the caller's object free to receive the copied fields.
        /// </summary>
        Session ISessionServices.GetSession(Session session)
        {
            Session storedSession = new Session();
            storedSession.guid = session.guid;
            GlobalSession.getSession(ref storedSession);
            session.guid = storedSession.guid;
            session.aplication = storedSession.aplication;
            session.timeStamp = storedSession.timeStamp;
            session.ExtensionData = storedSession.ExtensionData;
            session.user = storedSession.user;
            
            return session;
        }

        List<Session> ISessionServices.GetSessions()
        {
            return GlobalSession.getSessions();
        }

        void ISessionServices.SetValue(Session session, string name, string value)
        {
            SessionDAO sessionDAO = new SessionDAO();
            sessionDAO.SetValue(session, name, value, false);
        }

        void ISessionServices.SetValueExt(Session session, string name, string value)
        {
            SessionDAO sessionDAO = new SessionDAO();
            // Same path as SetValue, but passes append as true to Session.SetValue.
            sessionDAO.SetValue(session, name, value, true);
        }

        string ISessionServices.GetValue(Session session, string name)
        {
            SessionDAO sessionDAO = new SessionDAO();
            return sessionDAO.GetValue(session, name, -1);
        }

        string ISessionServices.GetValueExt(Session session, string name, int chunk)
        {
            SessionDAO sessionDAO = new SessionDAO();
            return sessionDAO.GetValue(session, name, chunk);
        }

        int ISessionServices.GetValueLength(Session session, string name)
        {
            SessionDAO sessionDAO = new SessionDAO();
            return sessionDAO.GetValueLength(session, name);
        }

        List<string> ISessionServices.GetValues(Session session)
        {
            SessionDAO sessionDAO = new SessionDAO();
            return sessionDAO.GetValues(session);
        }

        void ISessionServices.SetValueObSession(Session session, string name, ObSession value)
        {
            SessionDAO sessionDAO = new SessionDAO();
            sessionDAO.SetValue(session, name, value);
            // This call runs only after the value was stored, since a SoapException from SetValue
            // skips it.
            StampServiceDocStyleClient stampClient = new StampServiceDocStyleClient();
            stampClient.RelateSessionWorker();
            stampClient.Close();
        }

        ObSession ISessionServices.GetValueObSession(Session session, string name)
        {
            SessionDAO sessionDAO = new SessionDAO();
            // A stored value of another type makes this cast throw InvalidCastException.
            return (ObSession)sessionDAO.GetValueObSession(session, name);
        }

        public void RemoveValue(string strsession, string name) { 
            SessionDAO sessionDAO = new SessionDAO();
            sessionDAO.RemoveValue(strsession,name);
        }
        #endregion

        #region Private methods
        #endregion
    }
}
