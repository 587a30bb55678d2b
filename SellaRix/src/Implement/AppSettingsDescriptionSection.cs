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

        // The section is saved as the XML given by SetRawXml, which Mono's Save would otherwise leave out
        protected override string SerializeSection(ConfigurationElement parentElement, string name, ConfigurationSaveMode saveMode)
        {
            return SectionInformation.GetRawXml() ?? base.SerializeSection(parentElement, name, saveMode);
        }
    }
}
