/*
 * Holds the general preferences as private fields behind Get/Set method pairs rather than
 * properties, so unlike the other settings classes it raises no change notifications. The
 * constructor applies defaults through the setters, and any field it leaves alone starts at the
 * CLR default. Field-based serializers such as BinaryFormatter key on these private field names,
 * so renaming a field changes what is read back from stored data.
 */
using System;

namespace PrivoVex.Settings
{
    [Serializable]
    public sealed class GeneralSettingGeneric
    {
        private bool _AutoUpdate;
        private bool _RunAtStartup;
        private bool _ShowTrayIcon;
        private bool _ShowNotifications;
        private bool _ScanOnStartup;
        private bool _EnableFirewall;
        /// <summary>
        /// Kept beside _LanguageId with nothing here linking the two, so a language change must set
        /// both or they drift apart.
        /// </summary>
        private int _LanguageId;
        private string _LanguageCode;
        private bool _MinimizeToTray;
        private bool _CloseOnExist;
        private bool _CollectTelemetric;
        private bool _BlockCryptoMining;
        private bool _AllowLogs;
        private bool _SkipUAC;
        /// <summary>
        /// Defaults are AutoUpdate, RunAtStartup, ShowNotifications, EnableFirewall and
        /// MinimizeToTray on, ShowTrayIcon and ScanOnStartup off, language id 33 with code "en".
        /// CloseOnExist, CollectTelemetric, BlockCryptoMining, AllowLogs and SkipUAC are not set
        /// here and so start false. Binary deserialization skips this constructor, so stored values
        /// are not replaced by these defaults.
        /// </summary>
        public GeneralSettingGeneric()
        {
            SetAutoUpdate(true);
            SetRunAtStartup(true);
            SetShowTrayIcon(false);
            SetShowNotifications(true);
            SetEnableFirewall(true);
            SetMinimizeToTray(true);
            SetScanOnStartup(false);
            SetLanguageId(33);
            SetLanguageCode("en");
        }

        public bool GetAutoUpdate()
        {
            return _AutoUpdate;
        }

        public void SetAutoUpdate(bool value)
        {
            _AutoUpdate = value;
        }

        public bool GetRunAtStartup()
        {
            return _RunAtStartup;
        }

        public void SetRunAtStartup(bool value)
        {
            _RunAtStartup = value;
        }

        public bool GetShowTrayIcon()
        {
            return _ShowTrayIcon;
        }

        public void SetShowTrayIcon(bool value)
        {
            _ShowTrayIcon = value;
        }

        public bool GetShowNotifications()
        {
            return _ShowNotifications;
        }

        public void SetShowNotifications(bool value)
        {
            _ShowNotifications = value;
        }

        public bool GetScanOnStartup()
        {
            return _ScanOnStartup;
        }

        public void SetScanOnStartup(bool value)
        {
            _ScanOnStartup = value;
        }

        public bool GetEnableFirewall()
        {
            return _EnableFirewall;
        }

        public void SetEnableFirewall(bool value)
        {
            _EnableFirewall = value;
        }

        public int GetLanguageId()
        {
            return _LanguageId;
        }

        /// <summary>
        /// Setters store whatever they get without validation: any int, negative included, and any
        /// string, null included.
        /// </summary>
        public void SetLanguageId(int value)
        {
            _LanguageId = value;
        }

        public string GetLanguageCode()
        {
            return _LanguageCode;
        }

        public void SetLanguageCode(string value)
        {
            _LanguageCode = value;
        }

        public bool GetMinimizeToTray()
        {
            return _MinimizeToTray;
        }

        public void SetMinimizeToTray(bool value)
        {
            _MinimizeToTray = value;
        }

        public bool GetCloseOnExist()
        {
            return _CloseOnExist;
        }

        public void SetCloseOnExist(bool value)
        {
            _CloseOnExist = value;
        }

        public bool GetCollectTelemetric()
        {
            return _CollectTelemetric;
        }

        public void SetCollectTelemetric(bool value)
        {
            _CollectTelemetric = value;
        }

        public bool GetBlockCryptoMining()
        {
            return _BlockCryptoMining;
        }

        public void SetBlockCryptoMining(bool value)
        {
            _BlockCryptoMining = value;
        }

        public bool GetAllowLogs()
        {
            return _AllowLogs;
        }

        public void SetAllowLogs(bool value)
        {
            _AllowLogs = value;
        }

        public bool GetSkipUAC()
        {
            return _SkipUAC;
        }

        public void SetSkipUAC(bool value)
        {
            _SkipUAC = value;
        }
    }
}
