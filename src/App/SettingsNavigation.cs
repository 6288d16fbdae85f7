namespace App
{
    /// <summary>
    /// Settings navigation.
    /// </summary>
    public sealed class SettingsNavigation
    {
        /// <summary>
        /// The settings section to show.
        /// </summary>
        public enum SettingSection
        {
            GeneralSetting,
            AllGeneralSetting
        }
    }
}
