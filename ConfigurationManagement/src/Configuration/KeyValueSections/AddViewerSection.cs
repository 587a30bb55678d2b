/*
 * Section type for AddViewer, whose entries sit in the "AddViewerSection" child; when that
 * collection is null, each call gets a fresh empty one.
 */
using System.Configuration;
using SellaRix.Entities;
using ConfigurationManagement.Configuration.Collections;


namespace ConfigurationManagement.Configuration.KeyValueSections
{
    public class AddViewerSection : KeyValueConfigurationSection
    {

        [ConfigurationProperty("AddViewerSection")]
        public override SectionKeyValueCollection ConfigurationSection
        {
            get { return ((SectionKeyValueCollection)(this["AddViewerSection"]) ?? new SectionKeyValueCollection()); }

        }


    }
}
