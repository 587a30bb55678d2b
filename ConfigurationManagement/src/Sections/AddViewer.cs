using System;
using ConfigurationManagement.Configuration.KeyValueManagers;
using ConfigurationManagement.Configuration.KeyValueSections;
using SellaRix.Implement;

namespace ConfigurationManagement
{
    public class AddViewer : SectionKeyValueSettings, ISection
    {
        public Type GetSectionManager()
        {
            return typeof(AddViewerManager);
        }

        public Type GetConfigurationSection()
        {
            return typeof(AddViewerSection);
        }
    }
}
