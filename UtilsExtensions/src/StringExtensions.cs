using Newtonsoft.Json;
using System;

namespace UtilsExtensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Primera letra del string en mayuscula
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToTitleCase(this string str)
        {
            if (!string.IsNullOrEmpty(str))
                str = char.ToUpper(str[0]) + str.Substring(1);
            return str;
        }

        /// <summary>
        /// Primera letra del string en minuscula
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ToLowerCase(this string str)
        {
            if (!string.IsNullOrEmpty(str))
                str = char.ToLower(str[0]) + str.Substring(1);
            return str;
        }


        /// <summary>
        /// Transforma un string a un objeto
        /// </summary>
        /// <typeparam name="T">Tipo del Objeto</typeparam>
        /// <param name="str">String en formato JSON</param>
        /// <returns>Objeto del tipo T</returns>
        public static T ParseToJson<T>(this string str)
        {
            T item = default(T);
            try
            {
                if (!string.IsNullOrEmpty(str))
                    item = JsonConvert.DeserializeObject<T>(str);
                else
                    item = (T)Activator.CreateInstance(typeof(T), null);
            }
            catch (Exception)
            {
                throw;
            }

            return item;
        }
    }
}
