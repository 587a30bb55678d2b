using System;

namespace SaciEntities.Sessions.Etc
{
    public class SessionHandler
    {
        /// <summary>
        /// Los datos de trabajo de la sesion (el valor ObSession que da el servicio de sesiones); una sesion sin
        /// empresa no los tiene
        /// </summary>
        public ObSession GetSession(ObSession obSession)
        {
            if (obSession == null || obSession.ControlTagSaci == null)
            {
                throw new InvalidOperationException("La sesion no tiene empresa");
            }
            return obSession;
        }
    }
}
