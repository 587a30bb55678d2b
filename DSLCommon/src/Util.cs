using System;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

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

        /// <summary>
        /// El texto como valor de un atributo XML (cadena original en la addenda): sus caracteres especiales escapados
        /// </summary>
        public static string ParseString2(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }

        /// <summary>
        /// Quita del texto los caracteres que XML no admite
        /// </summary>
        public static string removeInvalidCharacters(string xml)
        {
            return new string(xml.Where(c => XmlConvert.IsXmlChar(c) || char.IsSurrogate(c)).ToArray());
        }

        /// <summary>
        /// Cambia los tabuladores y saltos de linea por espacios y deja un solo espacio donde hay varios
        /// </summary>
        public static string replaceCharacterAndEmptySpaces(string xml)
        {
            return Regex.Replace(xml, @"\s{2,}|[\t\r\n]", " ");
        }

        /// <summary>
        /// Corrige las entidades escapadas dos veces en los atributos (&amp;amp;lt; queda &amp;lt;) tras reemplazar valores ya escapados
        /// </summary>
        public static string fixAttributesAddenda(string xml)
        {
            return Regex.Replace(xml, "&amp;(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);", "&$1;");
        }
    }
}
