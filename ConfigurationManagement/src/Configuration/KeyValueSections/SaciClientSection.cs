/*
 * Section type with its key-value entries under the "SaciClientSection" child; a null collection
 * is replaced by a new, empty one on every call.
 */
using System.Configuration;
using SellaRix.Entities;
using ConfigurationManagement.Configuration.Collections;
using ConfigurationManagement.Configuration.KeyValueManagers;

namespace ConfigurationManagement.Configuration.KeyValueSections
{
    public class SaciClientSection : KeyValueConfigurationSection
    {

        [ConfigurationProperty("SaciClientSection")]
        public override SectionKeyValueCollection ConfigurationSection
        {
            get { return ((SectionKeyValueCollection)(this["SaciClientSection"]) ?? new SectionKeyValueCollection()); }

        }


    }
}
