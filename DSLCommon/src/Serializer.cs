using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DSLCommon
{
    /// <summary>
    /// Serializacion XML de los objetos del almacen documental
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// El XML del objeto, declarado en UTF-8: la codificacion con la que se entregan y guardan los archivos
        /// </summary>
        public static string SerializeObject(object obj)
        {
            using (var writer = new Utf8StringWriter())
            {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
                return writer.ToString();
            }
        }

        public static T DeserializeObject<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// El elemento de un texto XML (un metadato de aplicacion guardado como texto)
        /// </summary>
        public static XmlElement GetXMLElement(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document.DocumentElement;
        }

        private class Utf8StringWriter : StringWriter
        {
            public override Encoding Encoding
            {
                get { return Encoding.UTF8; }
            }
        }
    }
}
