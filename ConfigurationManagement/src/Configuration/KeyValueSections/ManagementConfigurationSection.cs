/*
 * Section type whose entries are read from the "ManagementConfigurationSection" child element; if
 * that collection is null, a new empty one is returned each time instead.
 */
using System.Configuration;
using ConfigurationManagement.Configuration.Collections;
using ConfigurationManagement.Configuration.KeyValueManagers;
using SellaRix.Entities;
namespace ConfigurationManagement.Configuration.KeyValueSections
{
    public class ManagementConfigurationSection : KeyValueConfigurationSection
    {

        [ConfigurationProperty("ManagementConfigurationSection")]
        public override SectionKeyValueCollection ConfigurationSection
        {
            get { return ((SectionKeyValueCollection)(this["ManagementConfigurationSection"]) ?? new SectionKeyValueCollection()); }

        }


    }
}
