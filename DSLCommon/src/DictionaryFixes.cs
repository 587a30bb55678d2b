using System.IO;
using System.Xml.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;

namespace DSLCommon
{
    /// <summary>
    /// Diccionario de correcciones de la addenda de un comprobante (archivo DictionaryFixes&lt;version&gt;.xml):
    /// cada palabra (value) se cambia por su valor (valueToReplace) salvo que la addenda tenga una de sus excepciones
    /// (separadas por |); las especiales (isSpecial) toman su valor del comprobante (cadena original, sello, UUID).
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class DictionaryFixes
    {
        [XmlElement("Dictionary")]
        public DictionaryFixesDictionary[] Dictionary { get; set; }
    }

    public class DictionaryFixesDictionary
    {
        [XmlAttribute]
        public string value { get; set; }

        [XmlAttribute]
        public string valueToReplace { get; set; }

        [XmlAttribute]
        public bool isSpecial { get; set; }

        [XmlAttribute]
        public string exceptions { get; set; }
    }

    public static class DictionaryFixHandler
    {
        private static readonly ICacheManager cache = CacheFactory.GetCacheManager("CacheManager");

        /// <summary>
        /// El diccionario del archivo, guardado en el cache hasta que el archivo cambie
        /// </summary>
        public static DictionaryFixes GetDictionaryFromCache(string path)
        {
            string key = "DictionaryFixes|" + Path.GetFullPath(path);
            var dictionary = (DictionaryFixes)cache.GetData(key);
            if (dictionary == null)
            {
                dictionary = Serializer.DeserializeObject<DictionaryFixes>(File.ReadAllText(path));
                cache.Add(key, dictionary, CacheItemPriority.Normal, null, new FileDependency(path));
            }
            return dictionary;
        }
    }
}
