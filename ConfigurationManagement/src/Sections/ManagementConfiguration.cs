using System;
using ConfigurationManagement.Configuration.KeyValueManagers;
using ConfigurationManagement.Configuration.KeyValueSections;
using SellaRix.Implement;

namespace ConfigurationManagement
{
    public class ManagementConfiguration : SectionKeyValueSettings, ISection
    {
        public Type GetSectionManager()
        {
            return typeof(ManagementConfigurationManager);
        }

        public Type GetConfigurationSection()
        {
            return typeof(ManagementConfigurationSection);
        }
    }
}
