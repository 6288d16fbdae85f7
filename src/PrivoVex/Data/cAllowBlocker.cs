/*
 * Holds three independent allow flags for binding. Each setter stores the value and then calls the
 * inherited OnPropertyChanged with the property's own name, so listeners are told only after the
 * field has changed. No equality check is made, so assigning the current value still raises a
 * notification.
 */
using System;

namespace PrivoVex.Data
{
    [Serializable]
    public class cAllowBlocker : PropertyChanges
    {
        private bool _nAdAllow;
        private bool _nTrackerAllow;
        private bool _nThreatsAllow;

        public bool nAdAllow
        {
            get
            {
                return _nAdAllow;
            }
            set
            {
                _nAdAllow = value;
                OnPropertyChanged("nAdAllow");
            }
        }

        public bool nTrackerAllow
        {
            get
            {
                return _nTrackerAllow;
            }
            set
            {
                _nTrackerAllow = value;
                OnPropertyChanged("nTrackerAllow");
            }
        }

        public bool nThreatsAllow
        {
            get
            {
                return _nThreatsAllow;
            }
            set
            {
                _nThreatsAllow = value;
                OnPropertyChanged("nThreatsAllow");
            }
        }
    }
}
