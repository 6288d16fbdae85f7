using PrivoVex.Base;

namespace App
{
    /// <summary>
    /// The main window's view model: the screen and the settings section asked for.
    /// </summary>
    public sealed class MainViewModel : ViewModelBase
    {
        private cEnumsAll.AppScreen screen;

        private SettingsNavigation.SettingSection settingSection;

        public cEnumsAll.AppScreen eScreen
        {
            get
            {
                return screen;
            }
            set
            {
                screen = value;
                OnPropertyChanged("eScreen");
            }
        }

        public SettingsNavigation.SettingSection eSettingSection
        {
            get
            {
                return settingSection;
            }
            set
            {
                settingSection = value;
                OnPropertyChanged("eSettingSection");
            }
        }

        /// <summary>
        /// Records the screen and the settings section asked for. The status, flags, parameter and
        /// source of the request don't change what is recorded.
        /// </summary>
        public void Navigate(cEnumsAll.AppScreen eAppScreen, eRegStats eStatus, bool bFlag1, object parameter, bool bFlag2,
            SettingsNavigation.SettingSection eSection, cEnumsAll.NavigationSource eSource)
        {
            eScreen = eAppScreen;
            eSettingSection = eSection;
        }
    }
}
