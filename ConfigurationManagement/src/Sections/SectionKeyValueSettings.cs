using System.Collections.Generic;

namespace ConfigurationManagement
{
    /// <summary>
    /// Sección de llaves y valores (KeyValueEntryElement por llave) que administra un SectionKeyValueManager.
    /// </summary>
    public class SectionKeyValueSettings
    {
        public Dictionary<string, object> ValueList { get; set; }

        public string Name { get; set; }
    }
}
