/*
 * Authenticates the supervisor account for viewer and add sessions. It gives the session a guid if
 * it lacks one, then accepts only the user name supervisor, in any casing, with a password equal
 * to the configured value.
 */
using System;
using System.Data.Common;
using ConfigurationManagement;
using SaciEntities.Sessions;

namespace SaciSecurity.Implement.Authentication
{
    class AddAuthenticatorProvider : IAuthenticatorProvider
    {

        void IAuthenticatorProvider.Login(ref Session session)
        {
            try
            {
                String uuid;
                // A null or empty guid is replaced before the credentials are checked, so the
                // session keeps the new guid even when the login then fails.
                if ((session.guid == null) || (session.guid.Length == 0))
                {
                    
                    uuid = Guid.NewGuid().ToString();
                    session.guid = uuid;

                }
                IConfigurationManagement configurationManagement = new Config(false);
                String AdminPassword = "";
                if (session.user.name.Equals("supervisor", StringComparison.InvariantCultureIgnoreCase))
                {
                     AdminPassword = configurationManagement.GetValueToString("ConfigurationClient", "AddViewer", "AddAdminUserPswd");
                }
                else
                {
                    throw new Exception("El usuario o la contraseña son invalidos");
                }
               // This comparison is case-sensitive, and it raises the same message as a wrong
               // name, so the caller cannot tell which check failed.
               if (!session.user.password.Equals(AdminPassword))
                {
                        throw new Exception("El usuario o la contraseña son invalidos");
                }

            }
            catch (System.Exception e)
            {

                throw e;
            }


        }
        void IAuthenticatorProvider.Release(ref Session session)
        {

        }
    }
}
