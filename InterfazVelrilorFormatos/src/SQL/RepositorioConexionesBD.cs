/*
 * Caches SQL connection objects per caller GUID and connection string so that repeated requests
 * reuse an open connection. Every method rebuilds the same connection string from the template and
 * forms the key as the GUID, '|', then that string. Opening reuses a live entry or replaces a
 * stale one, and closing drops the entry.
 */
using System;
using System.Collections.Generic;
using Utilidades;

namespace InterfazVelrilorFormatos.SQL
{
    internal class RepositorioConexionesBD
    {
        //Guarda la cadena de conexión y el objeto Sql con su conexión
        Dictionary<string, Sql> Sesiones;

        /// <summary>
        /// Placeholders are replaced in order with the raw values. Example: ip srv, instancia inst,
        /// catalog emp, user u, password p and GUID g give the key "g|Data Source=srv\inst;Initial
        /// Catalog=emp;Persist Security Info=True;User ID=u;Password=p".
        /// </summary>
        private const string sconexion = "Data Source=@ip\\@instancia;Initial Catalog=@catalog;"+
        "Persist Security Info=True;User ID=@usuario;Password=@psw";

        
        internal RepositorioConexionesBD()
        {
            Sesiones = new Dictionary<string, Sql>();
        }

        private Boolean ExisteConexion(String ip, String instancia, String catalogo,
                                        String usuario, String contrasena, String aGuid)
        {
            String cadenaConexion = sconexion.Replace("@ip", ip)
                                            .Replace("@instancia", instancia)
                                            .Replace("@catalog", catalogo)
                                            .Replace("@usuario", usuario)
                                            .Replace("@psw", contrasena);
            
            // An entry counts only if it is present and its Sql object still reports a connection;
            // a cached but dropped connection yields false.
            return Sesiones.ContainsKey(aGuid + "|" + cadenaConexion) && Sesiones[aGuid + "|" + cadenaConexion].ExisteConexion();
        }

        internal Sql AbrirConexion(String ip, String instancia, String catalogo,
                                    String usuario, String contrasena, String aGuid)
        {
            String cadenaConexion = sconexion.Replace("@ip", ip)
                                            .Replace("@instancia", instancia)
                                            .Replace("@catalog", catalogo)
                                            .Replace("@usuario", usuario)
                                            .Replace("@psw", contrasena);

            //Si la conexión existe, entonces devuelve la conexión y abre la conexión
            if (ExisteConexion(ip, instancia, catalogo, usuario, contrasena, aGuid))
            {

                // A reused entry is reopened before it is handed back.
                Sesiones[aGuid+"|"+cadenaConexion].AbrirConexion();
                return Sesiones[aGuid + "|" + cadenaConexion];

            }
            else  //Si no, entonces crea una nueva conexión para una nueva cadena de conexión y la deposita en el diccionario
            {
                // A stale entry must leave the dictionary first, because Add throws on a duplicate
                // key. It is removed using the Sql object's own CadenaConexion.
                if (Sesiones.ContainsKey(aGuid + "|" + cadenaConexion)) {
                    CerrarConexion(Sesiones[aGuid + "|" + cadenaConexion], aGuid);
                }
                Sql nuevaconexion = new Sql(ip, instancia, catalogo, usuario, contrasena);
                
                Sesiones.Add(aGuid + "|" + cadenaConexion, nuevaconexion);

                return nuevaconexion;
            }
        }


        /// <summary>
        /// Acts only on live entries; for a stale entry, the entry stays cached and "" is returned.
        /// </summary>
        internal String CerrarConexion(String ip, String instancia, String catalogo,
                                    String usuario, String contrasena, String aGuid)
        {
            String cadenaConexion = sconexion.Replace("@ip", ip)
                                        .Replace("@instancia", instancia)
                                        .Replace("@catalog", catalogo)
                                        .Replace("@usuario", usuario)
                                        .Replace("@psw", contrasena);
            //Si la conexión existe, entonces cierra la conexión, se elimina del repositorio y devuelve el valor de Cerrar Conexion
            if (ExisteConexion(ip, instancia, catalogo, usuario, contrasena, aGuid))
            {
                var res = Sesiones[aGuid + "|" + cadenaConexion].CerrarConexion();
                Sesiones.Remove(aGuid + "|" + cadenaConexion);
                return res;
            }
            return "";
        }

        internal String CerrarConexion(Sql conexion, String aGuid)
        {
            try
            {
                // Dictionary.Remove returns false rather than throwing when the key is absent, so
                // the connection is still closed below.
                Sesiones.Remove(aGuid + "|" + conexion.CadenaConexion);
            }
            catch (System.ArgumentNullException)
            {
               
            }
            
            return conexion.CerrarConexion();
        }

        /// <summary>
        /// Counts cached entries, including stale ones that have not yet been replaced or closed.
        /// </summary>
        internal Int32 getNumConexiones()
        {
            return Sesiones.Count;
        }
    }
}
