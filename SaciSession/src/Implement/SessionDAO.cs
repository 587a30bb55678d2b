using SaciReferences.AdminpaqServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using SaciEntities.Sessions;
using SaciReferences.AdminpaqsdkServices;
using SaciReferences.FiscalDocStyleService;
using System.ServiceModel;

namespace SaciSession.Implement
{
    /// <summary>
    /// Clase para encapsular la funcionalidad referente linicamente a las sessiones
    /// </summary>
    public class SessionDAO
    {
        public static int GARBAGE_COLLECTOR_MAXLIMIT_MINUTES = 60;

        public Session setSession(Session session)
        {
            try
            {
                GlobalSession globalSession = new GlobalSession();
                globalSession.setSession(ref session);
            }
            catch (Exception e)
            {
                XmlDocument doc = GetXmlSoapException();
                throw new SoapException(e.Message, Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
            return session;
        }

        public static XmlDocument GetXmlSoapException()
        {
            // Se genera un nuevo nodo xml para encapsular el error en un nuevo SoapException
            XmlDocument doc = new XmlDocument();
            // Create the XML declaration
            XmlDeclaration dec =
                doc.CreateXmlDeclaration("1.0", null, null);
            // Add the new node to the document
            doc.AppendChild(dec);
            // Add a root node
            XmlElement root = doc.CreateElement("ErrorSession");
            doc.AppendChild(root);
            return doc;
        }

        public void SetValue(Session session, string name, string value, bool append = false)
        {
            try
            {
                
                GlobalSession.getSession(ref session);
                session.SetValue(name, value, append);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message, Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
        }

        
        public void SetValue(Session session, string name, object value)
        {
            try
            {
                GlobalSession.getSession(ref session);
                session.SetValue(name, value);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message, Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
        }

        public string GetValue(Session session, string name, int chunk = -1)
        {
            string value = null;
            try
            {
                GlobalSession.getSession(ref session);
                value = (string)session.GetValue(name, chunk);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
            return value;
        }

        /// <summary>
        /// Metodo que obtiene el tamaño de la cadena String o del chunk 
        /// objeto almacendo.
        /// 
        /// -1 when error or no data for the name.
        /// si el objeto es un objeto complejo retorna -1
        /// 
        /// </summary>
        /// <param name="guid">title="Guid Session"</param>
        /// <param name="name">title="Llave a obtener de la sesion"</param>
        /// <returns></returns>
        public int GetValueLength(Session session, string name)
        {
            int length = -1;
            try
            {
                GlobalSession.getSession(ref session);
                length = session.GetValueLength(name);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
            return length;
        }

        /// <summary>
        /// Metodo que obtiene el valor del objeto almacenado en la sesion
        /// 
        /// como no tenemos manera de saver el tipo termina siendo un
        /// object y debe ser tratado como tal en la interfaz
        /// 
        /// object return if not exists returns null
        /// 
        /// Además si la colección es muy grande se envia el chunk o la
        /// colección retorna la lista de llaves (keys) encontradas como conjunto de strings
        /// 
        /// </summary>
        /// <param name="guid">title="Guid Session"</param>
        /// <param name="name">title="Llave a obtener de la sesion"</param>
        /// <returns></returns>
        public object GetValueObSession(Session session, string name)
        {
            object value = null;
            try
            {
                GlobalSession.getSession(ref session);
                value = session.GetValue(name);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
            return value;
        }

        /// <summary>
        /// Metodo que obtiene todos los keys de los valores en la session
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public List<string> GetValues(Session session)
        {
            List<string> values = new List<string>();
            try
            {
                GlobalSession.getSession(ref session);
                values = session.GetValues();
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
            return values;
        }

        /// <summary>
        /// Metodo para la destruccion de una session
        /// </summary>
        /// <remarks>
        /// Rev 26.05.2015
        /// Se agregan bloques try cath innecesarios
        /// pero que si fallan hacen que fallen todas 
        /// las liberaciones tanto de sesion como de AdminPaqServices
        /// 
        /// Rev 26.05.2015 
        /// Se encapsulan en try catch innecesarios para que no fallen 
        /// al identificar los errores de mayor escala
        /// 
        /// Rev 26.05.2015
        /// Se manda a ejecutar el 20 y no el 21 la interfaz es de 20 inclusive considera 21 la siguiente genreacion y la no existente
        /// 
        /// </remarks>
        /// <param name="session"></param>
        /// <returns></returns>
        public void Release(Session session)
        {
            string guid = "";
            string itGuid = session.guid;
            try
            {
                if (!itGuid.Contains("ServiceLoader"))
                {
                    GlobalSession.getSession(ref session);

                    try
                    {
                        guid = (string)session.GetValue("ITGuid") ?? "";
                    }
                    catch (Exception e)
                    {
                        // session vacia al menos moria con un código maligno
                        // que no podiamos identificar con facilidad
                    }

                    AdminpaqSDKServicesClient callAdminpaqSDKServices = null;
                    try
                    {
                        callAdminpaqSDKServices = new AdminpaqSDKServicesClient();
                        Session callSession = new Session();
                        callSession.guid = itGuid;
                        callAdminpaqSDKServices.Release(callSession);
                        callAdminpaqSDKServices.Close();
                    }
                    catch (Exception e)
                    {
                        if (callAdminpaqSDKServices != null)
                            callAdminpaqSDKServices.Abort();
                        // quizá lanzar accion asincorona para la eliminacion del 
                        // sdk por que memoria RAM no esta liberada y puede 
                        // temrinar por generar un problema mayor de hecho debe 
                        // loggearse este tipo de errores
                    }

                    AdminpaqServicesClient callAdminpaqServices = null;
                    try
                    {
                        callAdminpaqServices = new AdminpaqServicesClient();
                        int sistema = 0;
                        callAdminpaqServices.empresaCerrar(itGuid, sistema);

                        if (guid.Length > 10)
                        {
                            for (int i = 0; i < 20; i++)
                            {
                                callAdminpaqServices.Cerrar(guid, i, sistema);
                                callAdminpaqServices.Destruir(guid, i, sistema);
                            }
                            callAdminpaqServices.DestructorInterfazTabla(guid);
                        }

                        callAdminpaqServices.sistemaFinalizar(itGuid, sistema);
                        callAdminpaqServices.DestructorComercial(itGuid);
                        callAdminpaqServices.Destroy(itGuid);
                        callAdminpaqServices.Close();
                    }
                    catch (Exception e)
                    {
                        if (callAdminpaqServices != null)
                            callAdminpaqServices.Abort();
                        // Quizá lanzar una accion asincrona para la liberacion del
                        // sdk de administrador de paquetes de microsip
                        // porque en algunos casos la liberacion falla 
                        // y deja recursos tomados en memoria (RAM) que contablizan en un
                        // historico de MB de memoria tomados por los administradores de paquetes
                    } // Rev 04.06.2015 cambio a catch vacio
                }
                GlobalSession.release(session);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
        }

        /// <summary>
        /// Metodo que libera las sesiones innecesarias
        /// </summary>
        public void GarbageRelease()
        {
            try
            {
                List<Session> sessions = GlobalSession.getSessions();
                foreach (Session session in sessions)
                {
                    if (session.timeStamp.AddMinutes(GARBAGE_COLLECTOR_MAXLIMIT_MINUTES) < DateTime.Now)
                    {
                        try
                        {
                            this.Release(session);
                        }
                        catch (SoapException)
                        {
                            // liberada entretanto por su cliente: la limpieza sigue con las demás
                        }
                    }
                }
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
        }

        public void RemoveValue(string strsession, string name)
        {

            try
            {
                SaciEntities.Sessions.Session session = new SaciEntities.Sessions.Session();
                session.guid = strsession;
                GlobalSession.getSession(ref session);
                session.RemoveValue(name);
            }
            catch (Exception e)
            {
                XmlDocument doc = new XmlDocument();
                // Create the XML declaration
                XmlDeclaration dec =
                    doc.CreateXmlDeclaration("1.0", null, null);
                // Add the new node to the document
                doc.AppendChild(dec);
                // Add a root node
                XmlElement root = doc.CreateElement("ErrorSession");
                doc.AppendChild(root);
                throw new SoapException(e.Message,
                    Soap12FaultCodes.ReceiverFaultCode, "SACi", doc);
            }
        }
    }
}
