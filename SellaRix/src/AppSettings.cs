namespace SellaRix
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;

    using global::SellaRix.Implement;

    public class AppSettings : ISection
    {
        private string name;
        private Dictionary<string, object> valueList;

        public Dictionary<string, object> ValueList
        {
            get
            {
                return this.valueList;
            }
            set
            {
                this.valueList = value;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// The get configuration section.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public Type GetConfigurationSection()
        {
            return typeof(AppSettingsSection);
        }

        /// <summary>
        /// The get section manager.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public Type GetSectionManager()
        {
            return typeof(AppSettingsManager);
        }
    }
}
