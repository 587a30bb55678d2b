/*
 * Holds one process-wide schema set and adds each namespace to it once, loading the file from
 * UrlLocalXSD joined to the given name.
 */
using System.Xml.Schema;

namespace Validator.Base
{
    public static class SchemaContainer
    {
        private static object syncRootXSD = new object();

        public static string UrlLocalXSD { get; set; } = string.Empty;

        public static XmlSchemaSet XmlSchemaSet { get; } = new XmlSchemaSet();

        public static void AddXsd(string schema, string xsd)
        {
            if (!XmlSchemaSet.Contains(schema))
            {
                lock (syncRootXSD)
                {
                    // Checked again under the lock so that two threads that both passed the first
                    // check add the namespace only once.
                    if (!XmlSchemaSet.Contains(schema))
                        XmlSchemaSet.Add(schema, UrlLocalXSD + xsd);
                }
            }
        }

    }
}
