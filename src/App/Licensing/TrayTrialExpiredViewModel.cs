/*
 * Backs the tray notice shown when the trial or subscription has ended. It picks the status text
 * once, at construction, and offers two commands that close the "TrayTrialExp" windows and send
 * the user into the main window. Both commands catch any exception and pass it to the app's error
 * handler, under a tag naming the action.
 */
namespace App.Licensing
{
    using System;
    using System.Windows.Input;
    using PrivoVex.Base;
    using System.Windows;

    public sealed class TrayTrialExpiredViewModel : ViewModelBase
    {
        public TrayTrialExpiredViewModel()
        {
            // Every status other than TrialExpired, including active ones, falls through to the
            // subscription-expired text.
            if (AppGlobals.oRegDetails.RegStatus() == eRegStats.TrialExpired)
            {
                sAppStatus = Strings.GetString("IDS_TRIAL_EXPIRED");
            }
            else
            {
                sAppStatus = Strings.GetString("IDS_SUBSCRIPTION_EXPIRED");
            }
        }

        string appStatus;
        /// <summary>
        /// The name passed to OnPropertyChanged must match this property name exactly, or bindings to it will not
        /// refresh.
        /// </summary>
        public string sAppStatus
        {
            get
            {
                return appStatus;
            }
            set
            {
                appStatus = value;
                OnPropertyChanged("sAppStatus");
            }
        }

        public ICommand ShowSettingCommand
        {
            get
            {
                // Each read of this property builds a new RelayCommand, and both commands share
                // the same CanExecute predicate.
                return new RelayCommand(ShowSettingExecute, parameter => CanExecute);
            }
        }

        public ICommand ExtendFreeTrialCommand
        {
            get
            {
                return new RelayCommand(ExtendFreeTrialExecute, parameter => CanExecute);
            }
        }

        internal void ShowSettingExecute(object parameter)
        {
            try
            {
                WindowManager.CloseWindows("TrayTrialExp");
                // Here the main window is shown before its view model navigates to the general
                // settings section.
                WindowManager.ShowMainWindow();
                ((MainViewModel)MainWindow.Current.DataContext).Navigate(cEnumsAll.AppScreen.Settings, eRegStats.Free, false, null, false, SettingsNavigation.SettingSection.AllGeneralSetting, cEnumsAll.NavigationSource.Menu);
            }
            catch (Exception ex)
            {
                AppGlobals.ElmHandler.Add("WindowsTrayTrialExpiredViewModel|Setting|", ex);
            }
        }

        internal void ExtendFreeTrialExecute(object parameter)
        {
            try
            {
                WindowManager.CloseWindows("TrayTrialExp");
                ((MainViewModel)MainWindow.Current.DataContext).Navigate(cEnumsAll.AppScreen.InAppScreen, eRegStats.Free, false, null, false, SettingsNavigation.SettingSection.GeneralSetting, cEnumsAll.NavigationSource.Menu);
                // Unlike ShowSettingExecute, this navigates to the in-app screen before the main
                // window is shown.
                WindowManager.ShowMainWindow();
            }
            catch (Exception ex)
            {
                AppGlobals.ElmHandler.Add("WindowsTrayTrialExpiredViewModel|ExtendFreeTrial|", ex);
            }
        }
    }
}
