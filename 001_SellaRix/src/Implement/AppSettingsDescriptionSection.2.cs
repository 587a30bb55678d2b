using System.Configuration;

namespace SellaRix.Implement
{
    public class AppSettingsDescriptionSection : ConfigurationSection
    {
        [ConfigurationProperty("AppSettingsDescription")]
        public AppSettingsDescriptionCollection AppSettingsDescription
        {
            get { return (AppSettingsDescriptionCollection)this["AppSettingsDescription"] ?? new AppSettingsDescriptionCollection(); }
        }

        public override bool IsReadOnly()
        {
            return false;
        }
    }
}
