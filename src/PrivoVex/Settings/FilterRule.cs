/*
 * Holds one user-defined filter rule as four bindable properties; each setter stores the value and
 * then raises PropertyChanged with the property's own name, so bound views refresh.
 */
using System;
using PrivoVex.Data;

namespace PrivoVex.Settings
{
    /// <summary>
    /// A custom rule of the user. RuleManager reads sDomain as the selector and sResponseString as
    /// the comma-separated domains it applies to.
    /// </summary>
    [Serializable]
    public class FilterRule : PropertyChanges
    {
        /// <summary>
        /// The RuleManager tests also pass a full rule through this field, such as
        /// "example.com##.Ad-Box:hover", and GetDomainCustomCss turns that rule into CSS.
        /// </summary>
        private string _sRuleName;
        private bool _IsEnable;
        private string _sDomain;
        private string _sResponseString;

        public string sRuleName
        {
            get
            {
                return _sRuleName;
            }
            set
            {
                _sRuleName = value;
                // The string raised must match the property name exactly, or bindings to it won't
                // refresh.
                OnPropertyChanged("sRuleName");
            }
        }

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

        public string sDomain
        {
            get
            {
                return _sDomain;
            }
            set
            {
                _sDomain = value;
                OnPropertyChanged("sDomain");
            }
        }

        public string sResponseString
        {
            get
            {
                return _sResponseString;
            }
            set
            {
                _sResponseString = value;
                OnPropertyChanged("sResponseString");
            }
        }
    }
}
