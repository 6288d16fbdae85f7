namespace App.Licensing
{
    using System;
    using System.Windows.Input;
    using PrivoVex.Base;
    using System.Windows;

    public sealed class TrayTrialExpiredViewModel : nh
    {
        public TrayTrialExpiredViewModel()
        {
            // Any status other than TrialExpired is shown as an ended subscription, not only an
            // actual subscription expiry.
            if (AppGlobals.oRegDetails.RegStatus() == eRegStats.TrialExpired)
            {
                sAppStatus = gs.bgt("IDS_TRIAL_EXPIRED");
            }
            else
            {
                sAppStatus = gs.bgt("IDS_SUBSCRIPTION_EXPIRED");
            }
        }

        string appStatus;
        /// <summary>
        /// The name passed to adh must match this property name exactly, or bindings to it will not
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
                adh("sAppStatus");
            }
        }

        public ICommand ShowSettingCommand
        {
            get
            {
                // Each read builds a new command object, so bound controls get a fresh instance
                // rather than a shared one.
                return new em(ShowSettingExecute, parameter => CanExecute);
            }
        }

        public ICommand ExtendFreeTrialCommand
        {
            get
            {
                return new em(ExtendFreeTrialExecute, parameter => CanExecute);
            }
        }

        /// <summary>
        /// Errors are logged with a class and action tag and then swallowed, so a failed navigation
        /// leaves the notice open without raising.
        /// </summary>
        internal void ShowSettingExecute(object parameter)
        {
            try
            {
                br.ahc("TrayTrialExp");
                br.ahe();
                ((Illi1lIi11i1)l1lilliIililI.fbr.DataContext).ebc(cEnumsAll.AppScreen.Settings, eRegStats.Free, false, null, false, ili11llIlill.I1iIil1Il1II.AllGeneralSetting, cEnumsAll.aax.Menu);
            }
            catch (Exception ex)
            {
                AppGlobals.ElmHandler.Add("WindowsTrayTrialExpiredViewModel|Setting|", ex);
            }
        }

        /// <summary>
        /// Opens the in-app purchase screen through the same navigation call that Settings uses,
        /// with a different screen and settings section.
        /// </summary>
        internal void ExtendFreeTrialExecute(object parameter)
        {
            try
            {
                br.ahc("TrayTrialExp");
                ((Illi1lIi11i1)l1lilliIililI.fbr.DataContext).ebc(cEnumsAll.AppScreen.InAppScreen, eRegStats.Free, false, null, false, ili11llIlill.I1iIil1Il1II.GeneralSetting, cEnumsAll.aax.Menu);
                br.ahe();
            }
            catch (Exception ex)
            {
                AppGlobals.ElmHandler.Add("WindowsTrayTrialExpiredViewModel|ExtendFreeTrial|", ex);
            }
        }
    }
}
