/*
 * Describes one process for display: its identity, product and file details, a block count and
 * several flags. Each setter stores the value and then calls OnPropertyChanged with a string
 * literal equal to the property name. A binding refreshes only if that string matches, so renaming
 * a property means renaming its literal too. The notification fires even when the value is
 * unchanged. The class has [Serializable] but no XML attributes, so XmlSerializer writes every
 * public property under its own name.
 */
using System.Xml.Serialization;
using System;

namespace PrivoVex.Data
{
    [Serializable]
    public class cProcessDetails : PropertyChanges
    {

        private int _nProcessID;

        public int nProcessID
        {
            get
            {
                return _nProcessID;
            }
            set
            {
                _nProcessID = value;
                OnPropertyChanged("nProcessID");
            }
        }
        private string _sProcessName;

        public string sProcessName
        {
            get
            {
                return _sProcessName;
            }
            set
            {
                _sProcessName = value;
                OnPropertyChanged("sProcessName");
            }
        }
        private string _sProductName;

        public string sProductName
        {
            get
            {
                return _sProductName;
            }
            set
            {
                _sProductName = value;
                OnPropertyChanged("sProductName");
            }
        }
        private string _sIcon;

        public string sIcon
        {
            get
            {
                return _sIcon;
            }
            set
            {
                _sIcon = value;
                OnPropertyChanged("sIcon");
            }
        }
        private string _sFilePath;

        public string sFilePath
        {
            get
            {
                return _sFilePath;
            }
            set
            {
                _sFilePath = value;
                OnPropertyChanged("sFilePath");
            }
        }
        /// <summary>
        /// This is a plain int with no lower bound, and nothing in this class ties it to a list of
        /// block entries, so it stays current only if whoever assigns it keeps it so.
        /// </summary>
        private int _nBlockCount;

        public int nBlockCount
        {
            get
            {
                return _nBlockCount;
            }
            set
            {
                _nBlockCount = value;
                OnPropertyChanged("nBlockCount");
            }
        }

        /// <summary>
        /// The flags IsBrowser, IsEnable, IsAddedbyUser and IsApplication are independent, and this
        /// class does nothing to keep them consistent with one another.
        /// </summary>
        private bool _IsBrowser;

        public bool IsBrowser
        {
            get
            {
                return _IsBrowser;
            }
            set
            {
                _IsBrowser = value;
                OnPropertyChanged("IsBrowser");
            }
        }

        private bool _IsEnable;

        public bool IsEnable
        {
            get
            {
                return _IsEnable;
            }
            set
            {
                _IsEnable = value;
                OnPropertyChanged("IsEnable");
            }
        }

        /// <summary>
        /// This is display text only; its content is not derived from IsEnable or any other
        /// property.
        /// </summary>
        private string _sActionText;

        public string sActionText
        {
            get
            {
                return _sActionText;
            }
            set
            {
                _sActionText = value;
                OnPropertyChanged("sActionText");
            }
        }

        private bool _IsAddedbyUser;

        public bool IsAddedbyUser
        {
            get
            {
                return _IsAddedbyUser;
            }
            set
            {
                _IsAddedbyUser = value;
                OnPropertyChanged("IsAddedbyUser");
            }
        }

        private bool _IsApplication;

        public bool IsApplication
        {
            get
            {
                return _IsApplication;
            }
            set
            {
                _IsApplication = value;
                OnPropertyChanged("IsApplication");
            }
        }

        /// <summary>
        /// The version is stored as a string, so callers must parse it before comparing: compared
        /// as text, "10.0" sorts before "9.0".
        /// </summary>
        private string _sVersion;
        public string sVersion
        {
            get
            {
                return _sVersion;
            }
            set
            {
                _sVersion = value;
                OnPropertyChanged("sVersion");
            }
        }

    }
}
