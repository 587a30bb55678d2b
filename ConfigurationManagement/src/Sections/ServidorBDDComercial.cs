using System;
using ConfigurationManagement.Configuration.KeyValueManagers;
using ConfigurationManagement.Configuration.KeyValueSections;
using SellaRix.Implement;

namespace ConfigurationManagement
{
    public class ServidorBDDComercial : SectionKeyValueSettings, ISection
    {
        public Type GetSectionManager()
        {
            return typeof(ServidorBDDComercialManager);
        }

        public Type GetConfigurationSection()
        {
            return typeof(ServidorBDDComercialSection);
        }
    }
}
