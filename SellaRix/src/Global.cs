namespace SellaRix
{
    #region

    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// The global.
    /// </summary>
    public static class Global
    {
        #region Constants

        /// <summary>
        /// The cache_ manager.
        /// </summary>
        public const string CACHE_MANAGER = "CacheManager";

        /// <summary>
        /// The appsettings.
        /// </summary>
        public const string APPSETTINGS = "AppSettings";

        /// <summary>
        /// The appsettingsdescription.
        /// </summary>
        public const string APPSETTINGSDESCRIPTION = "AppSettingsDescriptionManager";

        #endregion

        #region Public

        public static List<string> VALIDSECTIONS = new List<string>() { "appSettings", "appSettingsDescriptionManager"};

        #endregion
    }
}
