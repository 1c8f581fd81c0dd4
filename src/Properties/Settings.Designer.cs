namespace ADS.Properties
{
    /// <summary>
    /// The user settings: lang holds the language the console starts in, "cn" or "en".
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("cn")]
        public string lang
        {
            get { return ((string)(this["lang"])); }
            set { this["lang"] = value; }
        }
    }
}
