/*
 * Turns a record key and field list into an XML string by choosing a source system, resolving its
 * database credentials and running a generic query through a cached connection. Keys naming
 * cSerieDocumento, cFolio and ciddocumentode go to the commercial invoice database, whose
 * credentials come from configuration. Any other key goes to the payroll database, whose
 * credentials arrive in a comma-separated string. Each credential source has its own password
 * decoding routine. Connections are opened through one static repository shared by every call and
 * keyed by caller GUID and connection string.
 */
using System;
using System.Linq;
using System.Text;
using InterfazVelrilorFormatos.SQL;
using ConfigurationManagement;
using Utilidades;
using Nominas;
using FacturaComercial;


namespace InterfazVelrilorFormatos
{
    public class InterfazVelrilorFormatos
    {

        /// <summary>
        /// XOR masks used by desencriptar: key11 and key17 alternate over the picked characters,
        /// and key362 is applied after either one.
        /// </summary>
        private static class KrypKeys
        {
            public const int key362 = 362;
            public const int key11 = 11;
            public const int key17 = 17;
        }
        /// <summary>
        /// Static, so one connection cache serves every caller of this class for the life of the
        /// process.
        /// </summary>
        static RepositorioConexionesBD ManejoSesiones = new RepositorioConexionesBD();

        /// <summary>
        /// Returns whatever getXMLFromBDD returns, including its "ERROR: " strings. The payroll
        /// branch does not forward camposRDL, so that branch always uses "".
        /// </summary>
        public static string getXMLDocumentoBDD(string llave, string campos, int modo, string aNombreEmpresa, string aStringConexion, string aGuid, string printvaluecero, string camposRDL = "")
        {

            string cServidor = "";
            string cInstancia = "";
            string cUsuario = "";
            string cContrasena = "";
            string pConfigurationClient = "ConfigurationClient";
            string pServidorBDD = "ServidorBDDComercial";
        

            IConfigurationManagement config = new ConfigurationManagement.Config(false);
            
            //Si se trata de la BDD de Comercial
            if (llave.Contains("cSerieDocumento") && llave.Contains("cFolio") && llave.Contains("ciddocumentode"))
            {

                pServidorBDD = "ServidorBDDComercial";
                // Server, instance and user are used as stored; only the password goes through
                // fDesEncriptar.
                cServidor = config.GetValueToString(pConfigurationClient, pServidorBDD, "servidor");
                cInstancia = config.GetValueToString(pConfigurationClient, pServidorBDD, "instancia");
                cUsuario = config.GetValueToString(pConfigurationClient, pServidorBDD, "usuario");
                cContrasena = fDesEncriptar(config.GetValueToString(pConfigurationClient, pServidorBDD, "password").ToCharArray());

                return getXMLFromBDD("CAC", //Factura comercial
                                aNombreEmpresa,
                                cServidor,
                                cInstancia,
                                cUsuario,
                                cContrasena,
                                llave,
                                campos,
                                modo,
                                aGuid,
                                printvaluecero,
                                camposRDL);
            }
            else
            {
                //Si no, entonces se trata de la BDD de Nominas
                string[] aConexion = aStringConexion.Split(',');
                // Expects at least four comma-separated name=value pairs in the fixed order
                // server, instance, user, password. The names are ignored and only the text
                // between the first and second '=' is kept, so values cannot contain ',' or '='.
                // Example: "s=srv,i=inst,u=usr,p=abc" gives srv, inst, usr and abc.
                cServidor = aConexion[0].Split('=')[1];
                cInstancia = aConexion[1].Split('=')[1];
                cUsuario = aConexion[2].Split('=')[1];
                cContrasena = aConexion[3].Split('=')[1];
                // The payroll password is decoded with desencriptar, a different scheme from the
                // one used for the configuration password.
                cContrasena = desencriptar(cContrasena);

                return getXMLFromBDD("NOM", //Nomina
                                     aNombreEmpresa,
                                    cServidor,
                                    cInstancia,
                                    cUsuario,
                                    cContrasena,
                                    llave,
                                    campos,
                                    modo,
                                    aGuid,
                                    printvaluecero);
            }
        }

        /// <summary>
        /// The empresa name is also used as the database catalog. Failures while opening the
        /// connection or building the query object come back as "ERROR: " text rather than
        /// exceptions, so callers must check for that prefix.
        /// </summary>
        internal static string getXMLFromBDD(string sistema, string empresa, string ip, string instancia, string usuario, string contrasena,
                                     string llave, string campos, int modo, string aGuid, string printvaluecero, string camposRDL = "")
        {
            Aplicativo objAplicativo;
            try
            {
                switch (sistema)
                {
                    case "NOM": //Sistema Nomina
                        // Only the payroll query object needs SetEmpresa.
                        objAplicativo = new NominasQuerys(ManejoSesiones.AbrirConexion(ip, instancia, empresa, usuario, contrasena, aGuid));
                        ((NominasQuerys)objAplicativo).SetEmpresa(empresa);
                        break;
                    case "CAC": //Sistema factura comercial
                        objAplicativo = new FacturaComercialQuerys(ManejoSesiones.AbrirConexion(ip, instancia, empresa, usuario, contrasena, aGuid));
                        break;
                    case "CON": //Sistema contabilidad y bancos
                        objAplicativo = new ContabilidadBancos.ContabilidadBancosQuerys(ManejoSesiones.AbrirConexion(ip, instancia, empresa, usuario, contrasena,aGuid));
                        break;
                    default: //Cualquier otra cosa
                        // Unknown codes return before any connection is opened. "CON" is accepted
                        // here, although getXMLDocumentoBDD only sends "NOM" or "CAC".
                        return "ERROR: Sistema no existe";
                }
            }
            catch(Exception ex)
            {
                return "ERROR: " + ex.Message;
            }
            


            // This call is outside the try, so exceptions thrown by QueryGenerico reach the
            // caller.
            return objAplicativo.QueryGenerico(llave, campos, modo,printvaluecero, camposRDL);
        }

        /// <summary>
        /// Reports entries in the shared cache, which are not necessarily live connections.
        /// </summary>
        public static int getNumConexiones()
        {
            return ManejoSesiones.getNumConexiones();
        }

        /// <summary>
        /// Uses a running-key XOR. Each output character is the input XORed with the top seven bits
        /// of a 16-bit key (Crypt &gt;&gt; 9), and then the key advances by the input character
        /// read as a signed byte, wrapping at 16 bits. Example: with Crypt at 1024 the mask is 2,
        /// so input 'A' (65) yields 'C' (67) and Crypt becomes 1089.
        /// </summary>
        private static string fDesEncriptar(char[] aEntrada)
        {
            ushort Crypt;
            int Carac;
            Crypt = (ushort)FacturaComercial.Definitions.Definitions.LKey;
            System.Text.StringBuilder sbDecrypt = new System.Text.StringBuilder();
            for (Carac = 0; Carac <= aEntrada.Length - 1; Carac++)
            {
                sbDecrypt.Append((char)(aEntrada[Carac] ^ (Crypt >> 9)));
                // Characters above 127 add their low byte as a negative value; for example, 200
                // adds -56. Because the key follows the encoded input, each character depends on
                // all the characters before it.
                Crypt = (ushort)(Crypt + (sbyte)aEntrada[Carac]);
            }
            return sbDecrypt.ToString();
        }

        /// <summary>
        /// Reads only some characters of aPass: index 2, then gaps growing by one (indices 2, 4, 7,
        /// 11, 16, ...), and skips the rest. The picked characters alternate between the masks
        /// key11 and key17, and each is then XORed with key362. Inputs shorter than three
        /// characters give "".
        /// </summary>
        private static string desencriptar(string aPass)
        {
            int cont1;
            int cont2;

            string passUsr;
            string lkey = "";
            string lkey2 = "";

            cont1 = 0;
            cont2 = 1;

            // cont2 is incremented inside the body before this step is applied, so the first step
            // is 2, not 1.
            for (int i = 2; i <= aPass.Length - 1; i = i + cont2)
            {
                cont1 = cont1 + 1;
                if (cont1 % 2 == 1)
                {
                    passUsr = ((char)(aPass[i] ^ KrypKeys.key11)).ToString();
                }
                else
                {
                    passUsr = ((char)(aPass[i] ^ KrypKeys.key17)).ToString();
                }
                lkey = ((char)(passUsr[0] ^ KrypKeys.key362)).ToString();

                lkey2 = lkey2 + lkey;
                cont2 = cont2 + 1;
            }


            return lkey2;
        }

    }
}
