/*
 * Holds four ad-blocking switches as bindable properties; each setter stores the flag and raises
 * PropertyChanged with its property name. A new instance has every switch off.
 */
using System;
using PrivoVex.Data;

namespace PrivoVex.Settings
{
    /// <summary>
    /// Ads filter settings.
    /// </summary>
    [Serializable]
    public class cAdsFilter : PropertyChanges
    {
        private bool _nHttpsTrafic;
        /// <summary>
        /// RuleManager reads this flag when building hiding CSS: per its tests, off leaves out the
        /// search-ad selector ".tads", while on, or passing no filter at all, keeps it.
        /// </summary>
        private bool _nSearchAds;
        private bool _nSocialMedia;
        private bool _nYoutubeAds;

        public bool nHttpsTrafic
        {
            get
            {
                return _nHttpsTrafic;
            }
            set
            {
                _nHttpsTrafic = value;
                // The name string must match the property exactly for bindings to update.
                OnPropertyChanged("nHttpsTrafic");
            }
        }

        public bool nSearchAds
        {
            get
            {
                return _nSearchAds;
            }
            set
            {
                _nSearchAds = value;
                OnPropertyChanged("nSearchAds");
            }
        }

        public bool nSocialMedia
        {
            get
            {
                return _nSocialMedia;
            }
            set
            {
                _nSocialMedia = value;
                OnPropertyChanged("nSocialMedia");
            }
        }

        public bool nYoutubeAds
        {
            get
            {
                return _nYoutubeAds;
            }
            set
            {
                _nYoutubeAds = value;
                OnPropertyChanged("nYoutubeAds");
            }
        }
    }
}
