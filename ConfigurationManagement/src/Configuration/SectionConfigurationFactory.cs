/*
 * Creates the given section type, asks it for its manager type, and returns a new instance of that
 * manager.
 */
using System;
using SellaRix.Implement;
using SellaRix.Entities;

namespace ConfigurationManagement.Configuration
{
    public class SectionConfigurationFactory
    {
        public ISectionManager Create(Type type)
        {
            return (ISectionManager)Activator.CreateInstance(((ISection)Activator.CreateInstance(type)).GetSectionManager());
        }
    }
}
