using System;
using ConfigurationManagement.Configuration.KeyValueManagers;
using ConfigurationManagement.Configuration.KeyValueSections;
using SellaRix.Implement;

namespace ConfigurationManagement
{
    public class SaciClient : SectionKeyValueSettings, ISection
    {
        public Type GetSectionManager()
        {
            return typeof(SaciClientManager);
        }

        public Type GetConfigurationSection()
        {
            return typeof(SaciClientSection);
        }
    }
}
