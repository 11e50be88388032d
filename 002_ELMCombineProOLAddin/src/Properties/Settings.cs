/*
 * Gives the add-in read-only string settings through one shared instance. Each property looks up
 * its value by name in the base class. When the configuration supplies no value, it gets the
 * DefaultSettingValue shown above it. Because the settings are application-scoped, none of them
 * can be changed or saved from code.
 */
namespace ELMCombineProOLAddin.Properties
{
    using System.Configuration;

    /// <summary>
    /// The add-in's settings: what the activation library checks, and the product's web pages.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that calls from several threads are serialized. The
        /// cast is needed because Synchronized returns the base type.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("ELMCombineProOLAddin.dll")]
        public string productDLL
        {
            get { return ((string)(this["productDLL"])); }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("ECM")]
        public string productEdition
        {
            get { return ((string)(this["productEdition"])); }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("Software\\ZenmeNex\\ELMCombinePro\\")]
        public string activeRegKey
        {
            get { return ((string)(this["activeRegKey"])); }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.vendor.example/elmcombinepro/help.html")]
        public string helpURL
        {
            get { return ((string)(this["helpURL"])); }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://www.vendor.example/elmcombinepro/export-to-excel.html")]
        public string exportToExcelURL
        {
            get { return ((string)(this["exportToExcelURL"])); }
        }
    }
}
