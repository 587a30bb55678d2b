namespace SellaRix
{
    #region

    using System;
    using System.Collections.Generic;

    using global::SellaRix.Implement;

    #endregion

    public class AppSettingsDescriptionManager : ISection
    {
        /// <summary>
        ///     The name.
        /// </summary>
        private string name;

        /// <summary>
        ///     The value list.
        /// </summary>
        private Dictionary<string, object> valueList;

        #region Properties

        /// <summary>
        ///     Gets or sets ValueList.
        /// </summary>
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

        /// <summary>
        ///     Gets or sets Name.
        /// </summary>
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

        #endregion

        #region Public Methods

        /// <summary>
        /// The get configuration section.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public Type GetConfigurationSection()
        {
            return typeof(AppSettingsDescriptionSection);
        }

        /// <summary>
        /// The get section manager.
        /// </summary>
        /// <returns>
        /// The <see cref="Type"/>.
        /// </returns>
        public Type GetSectionManager()
        {
            return typeof(global::SellaRix.Implement.AppSettingsDescriptionManager);
        }

        #endregion
    }
}
