/*
 * Exposes four read-only, application-scoped logging options through one shared instance. Each
 * getter looks up its value by name in the settings store and casts it. When the config file does
 * not set a value, the getter falls back to the default in its attribute.
 */
namespace ExMonitorCore.Properties
{
    /// <summary>
    /// The logging settings; their values are in the application's config (App.config).
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that threads sharing Default read its settings under
        /// a lock.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Being application-scoped, the value has no setter and comes only from the config file or
        /// this default.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool LogExceptions
        {
            // The indexer key must match the property name; a mismatched name finds no setting and
            // throws instead of returning the default.
            get { return (bool)this["LogExceptions"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowErrorMessages
        {
            get { return (bool)this["ShowErrorMessages"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool WriteErrorsToEventLog
        {
            get { return (bool)this["WriteErrorsToEventLog"]; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("An error occurred. Please contact your administrator.")]
        public string GenericErrorMessage
        {
            get { return (string)this["GenericErrorMessage"]; }
        }
    }
}
