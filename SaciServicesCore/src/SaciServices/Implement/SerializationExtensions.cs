using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace SaciServices.Implement
{
    /// <summary>
    /// Manager to control the serialization of the entities.
    /// </summary>
    public static class SerializationExtensions
    {
        /// <summary>
        /// Serializer extension to allow the write operation, recovery the xml text with the information and send to the client the xml with the desired information.
        /// </summary>
        /// <typeparam name="T">Generic entity object to be transformed in a xml structure.</typeparam>
        /// <param name="obj">Entity object to be transformed very.</param>
        /// <returns>The xml information in a text.</returns>
        public static string Serialize<T>(this T obj)
        {
            // Create an instance of the serializer available to read and write using XML documents. 
            var serializer = new DataContractSerializer(obj.GetType());
            // Create an method to a write xml content with formating of the information.
            using (var sw = new StringWriter())
            {
                using (var writer = new XmlTextWriter(sw))
                {
                    serializer.WriteObject(writer, obj);
                    return sw.ToString();
                }
            }
        }
        /// <summary>
        /// Deserializer extension to allow the read operation, recovery the text with the information writing in serializer operation.
        /// </summary>
        /// <typeparam name="T">Generic entity object to be transformed in a xml structure.</typeparam>
        /// <param name="serialized">Entity object to be transformed very.</param>
        /// <returns>The generic object with the solicited information.</returns>
        public static T Deserialize<T>(this string serialized)
        {
            // Create an instance of the deserializer available to read and write using XML documents. 
            var serializer = new DataContractSerializer(typeof(T));
            // Create an method to a read xml content the information previously formating.
            using (var sr = new StringReader(serialized))
            {
                using (var reader = new XmlTextReader(sr))
                {
                    return (T)serializer.ReadObject(reader);
                }
            }
        }
    }
}
