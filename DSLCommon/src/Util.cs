using System;
using System.Security.Cryptography;
using System.Text;

namespace DSLCommon
{
    /// <summary>
    /// Utilerias del almacen documental
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Hash SHA-256 (hexadecimal) del texto en UTF-8
        /// </summary>
        public static string GetHashCodeFromString(string value)
        {
            using (var sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", "");
            }
        }

        /// <summary>
        /// Valor de una configuracion del administrador (DBServerName, DBUserName, DBPassword del appSettings).
        /// Se guardan en claro, las mismas llaves que las reglas de negocio (015) leen sin cambio: se devuelve tal cual.
        /// </summary>
        public static string DecodeValue(string value)
        {
            return value;
        }
    }
}
