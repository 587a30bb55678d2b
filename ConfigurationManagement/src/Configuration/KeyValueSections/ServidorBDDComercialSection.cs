/*
 * Section type for ServidorBDDComercial, entries under "ServidorBDDComercialSection"; a null
 * collection yields a new empty one per call.
 */
using System.Configuration;
using SellaRix.Entities;
using ConfigurationManagement.Configuration.Collections;


namespace ConfigurationManagement.Configuration.KeyValueSections
{
    public class ServidorBDDComercialSection : KeyValueConfigurationSection
    {

        [ConfigurationProperty("ServidorBDDComercialSection")]
        public override SectionKeyValueCollection ConfigurationSection
        {
            get { return ((SectionKeyValueCollection)(this["ServidorBDDComercialSection"]) ?? new SectionKeyValueCollection()); }

        }


    }
}
