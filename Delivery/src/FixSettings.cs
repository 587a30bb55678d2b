/*
 * Serializable options read by FileService.GetXML. Namespace reordering runs only when Namespaces
 * is not null or empty, and SchemaLocations is used only with it. ApplyFixes turns on keyword
 * replacement, and RemoveBlanks strips blanks. With the default values only serialization takes
 * place.
 */
using System.Runtime.Serialization;

namespace Delivery
{
    [DataContract]
    public class FixSettings
    {
        private string _namespaces;

        [DataMember]
        public string Namespaces
        {
            get { return _namespaces; }
            set { _namespaces = value; }
        }

        private string _schemaLocations;

        [DataMember]
        public string SchemaLocations
        {
            get { return _schemaLocations; }
            set { _schemaLocations = value; }
        }

        private bool _removeBlanks;

        [DataMember]
        public bool RemoveBlanks
        {
            get { return _removeBlanks; }
            set { _removeBlanks = value; }
        }

        private bool _applyFixes;

        [DataMember]
        public bool ApplyFixes
        {
            get { return _applyFixes; }
            set { _applyFixes = value; }
        }
    }
}
