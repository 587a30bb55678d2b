using System;
using SellaRix.Implement;
using SellaRix.Entities;

namespace ConfigurationManagement.Configuration
{
    public class SectionConfigurationFactory
    {
        public ISectionManager Create(Type type)
        {
            ISectionManager retValue;
            return retValue = (ISectionManager)Activator.CreateInstance(((ISection)Activator.CreateInstance(type)).GetSectionManager());
        }
    }
}
