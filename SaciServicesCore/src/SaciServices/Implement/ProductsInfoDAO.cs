using SaciEntities.Saci;
using SaciEntities.Sessions;
using SaciReferences.SecurityService;
using SaciReferences.SessionsServices;
using System;

namespace SaciServices.Implement
{
    /// <summary>
    /// Class to manage the Data Access Object between the database and the entity Product Information
    /// This Data Access Object has the minimal of Methods necessaries to getting the Product Information with a Login to Saci System.
    /// </summary>
    class ProductsInfoDAO
    {
        /// <summary>
        /// Read the loads information, saved on the session data. 
        /// </summary>
        /// <returns>The session entity with the loads</returns>
        public static ServiceLoader ReadLoadingInfoToSaciSession()
        {
            // Prepare the entity with the generic information when the process present any error. 
            ServiceLoader serviceLoader = new ServiceLoader();
            // Start the execution with a try catch block.
            try
            {
                // Prepare the entities with the information to communicate with the respective Web Services.
                SecurityServicesClient securityClient = new SecurityServicesClient();
                Session session = new Session() { isInternal = true };
                session.guid = "ServiceLoader";
                session.user = new User() { name = "SACI" };
                session.aplication = new Aplication();
                session.aplication.type = SaciEntities.Sessions.Type.Client;
                // Start a new interprocess connection with the Saci WebService, to Getting the user session for all the connections.
                session = securityClient.Login(session);
                securityClient.Close();
                // Create a new entity and Getting the information of the service loader with a deserialization.
                SessionServicesClient sessionClient = new SessionServicesClient();
                serviceLoader = sessionClient.GetValue(session, "serviceLoader").Deserialize<SaciEntities.Saci.ServiceLoader>();
                sessionClient.Close();
            }
            catch (Exception ex) // When the Saci Web Services doesn't connect, are showed the loading information of this Web Service.
            {
                Console.WriteLine("Warning: WebServices:" + ex.Message);
            }
            // The return of the Entity Service Loader.
            return serviceLoader;
        }
    }
}
