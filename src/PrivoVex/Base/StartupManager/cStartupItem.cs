/*
 * Supports WPF data binding for startup entries: InvokeSafely runs an action on a dispatcher's
 * thread, PropertyChanges uses it to raise PropertyChanged on the application's UI dispatcher, and
 * cStartupItem builds on that base. Only StartupType and IconBase64 raise notifications when set.
 * Its other properties are plain auto-properties, so a bound view does not see later changes to
 * them.
 */
using System;
using PrivoVex.Base;
using System.Windows;

namespace PrivoVex.Base.StartupManager
{
    [Serializable]
    public static class Extension
    {
        
        /// <summary>
        /// Runs the action inline when the caller is already on the dispatcher's thread; otherwise
        /// Invoke blocks the caller until the dispatcher thread has run it.
        /// </summary>
        public static void InvokeSafely(this System.Windows.Threading.Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action, new object[0]);
            }
        }
    }

    [Serializable]
    public class PropertyChanges : System.ComponentModel.INotifyPropertyChanged
    {

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            // The early null check skips the dispatcher when nobody listens. The handler is read
            // again inside the delegate because subscribers can be removed between this check and
            // the delegate running.
            if (this.PropertyChanged != null)
            {
                Extension.InvokeSafely(Application.Current.Dispatcher, delegate ()
                {
                    System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                    }
                });
            }
        }
    }

    [Serializable]
    public sealed class cStartupItem : PropertyChanges
    {
        /// <summary>
        /// Every string starts empty rather than null. The StartupType assignment goes through its
        /// setter, but no handler can be attached yet, so nothing is dispatched.
        /// </summary>
        public cStartupItem()
        {
            // A new GUID with its dashes removed, giving 32 hex digits as the item's identifier.
            sGuid = Guid.NewGuid().ToString().Replace("-", "");
            ScanStatus = cEnumsAll.eScanStatus.None;
            StartupType = cEnumsAll.eStartupType.None;
            isDupilcate = false;
            ItemEnabled = false;
            Name = "";
            DisplayName = "";
            Location = "";
            Path = "";
            User = "";
            DirPath = "";
            FileName = "";
            Company = "";
            IconBase64 = "";
            Desc = "";
            Args = "";
            ValueName = "";
            DisplayIconPath = "";
            sSafeUnsafe = "";
        }

        public string sGuid { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Location { get; set; }

        public string Path { get; set; }

        public string User { get; set; }

        public string DirPath { get; set; }

        public string FileName { get; set; }

        public cEnumsAll.eScanStatus ScanStatus { get; set; }

        public string Company { get; set; }

        public string Desc { get; set; }

        public cEnumsAll.eStartupType StartupType
        {
            get
            {
                return this._StartupType;
            }
            set
            {
                this._StartupType = value;
                this.RaisePropertyChanged("StartupType");
            }
        }

        public string Args { get; set; }

        public bool ItemEnabled { get; set; }

        public string IconBase64
        {
            get
            {
                return this._IconBase64;
            }
            set
            {
                this._IconBase64 = value;
                this.RaisePropertyChanged("IconBase64");
            }
        }

        public string ValueName { get; set; }

        public bool isDupilcate { get; set; }

        public string DisplayIconPath { get; set; }

        public string sSafeUnsafe { get; set; }

        private cEnumsAll.eStartupType _StartupType;

        private string _IconBase64;
    }
}
