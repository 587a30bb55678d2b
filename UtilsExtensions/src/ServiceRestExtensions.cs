/*
 * Sends an HTTP request whose body is the JSON of the given objects and returns the response body
 * as text. ConsumeServiceJason serializes each parameter with SerializeObject, joins the results
 * with no separator, and writes them as a UTF-8 body. With no parameters, the request is sent with
 * a content length of zero.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using System.Runtime.Serialization.Json;

namespace UtilsExtensions
{
    public class ServiceRestExtensions
    {
        /// <summary>
        /// Serializar un objeto
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">Objeto</param>
        /// <returns>Text serialize</returns>
        public static string SerializeObject<T>(T obj)
        {
            StringBuilder sb = new StringBuilder();
            using (var ms = new MemoryStream())
            {
                var ser = new DataContractJsonSerializer(obj.GetType());
                ser.WriteObject(ms, obj);
                // GetBuffer returns the whole internal buffer, which can be longer than what was
                // written, so only ms.Length bytes are decoded.
                sb.Append(Encoding.UTF8.GetString(ms.GetBuffer(), 0, Convert.ToInt32(ms.Length)));
            }
            return sb.ToString();
        }
         
        /// <summary>
        /// Nos permitira Consumir los servicios enviando los Parametros de Entrada como objetos y devolvera la repuesta brindada por el Servicio como texto
        /// </summary>
        /// <param name="uri">Url del servicios:/api/todo</param>
        /// <param name="TypeMetod">Tipo de Metodo:"POST","GET","DELETE","PUT"</param>
        /// <param name="parameters">Input Agregados al Servicios</param>
        /// <returns></returns>
        public static string ConsumeServiceJason(string uri, string TypeMetod, params object[] parameters)
        {
            int contentLength = 0;

            HttpWebRequest client = (HttpWebRequest)WebRequest.Create(uri);
            client.Method = TypeMetod;
            // The value is in milliseconds: 1200000 ms is 20 minutes.
            client.Timeout = 1200000;
            client.ContentType = "application/json";

            StringBuilder strOutInput = new StringBuilder();
            if (parameters != null && parameters.Count() > 0)
                {
                    foreach (var item in parameters)
                    {
                        // Objects are appended back to back, so two parameters give text like
                        // {"a":1}{"b":2}.
                        strOutInput.Append(SerializeObject(item));
                    }
                }
             
            string parametrosEntrada = strOutInput.ToString();
            if (!string.IsNullOrEmpty(parametrosEntrada))
            {
                byte[] querystring = System.Text.Encoding.UTF8.GetBytes(parametrosEntrada);
                // ContentLength counts bytes, not characters, so it comes from the encoded array.
                client.ContentLength = querystring.Length;
                using (Stream myStreamWriter = client.GetRequestStream())
                {
                    myStreamWriter.Write(querystring, 0, querystring.Length);
                }
            }
            else
            {
                client.ContentLength = contentLength;
            }
          
            // GetResponse throws a WebException for error status codes, so no text is returned in
            // that case.
            using (HttpWebResponse response = (HttpWebResponse)client.GetResponse())
            using (StreamReader myReader = new StreamReader(response.GetResponseStream()))
            {
                return myReader.ReadToEnd();
            }
        }
         


    }
}
