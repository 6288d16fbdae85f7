/*
 * Holds four web-assistant switches as bindable properties; each setter stores the flag and then
 * raises PropertyChanged with the property's own name so bound controls update. Every switch
 * starts off in a new instance.
 */
using System;
using PrivoVex.Data;

namespace PrivoVex.Settings
{
    /// <summary>
    /// Web assistant settings.
    /// </summary>
    [Serializable]
    public class cWebAssistant : PropertyChanges
    {
        /// <summary>
        /// Only stored here; nothing in this class ties the other three switches to this one.
        /// </summary>
        private bool _EnableWebAssistant;
        /// <summary>
        /// The property keeps this exact casing, Openonhover, and the string raised in its setter
        /// must match it, or bindings to it won't refresh.
        /// </summary>
        private bool _Openonhover;
        private bool _ReloadPageAuto;
        private bool _ShowStats;

        public bool EnableWebAssistant
        {
            get
            {
                return _EnableWebAssistant;
            }
            set
            {
                _EnableWebAssistant = value;
                OnPropertyChanged("EnableWebAssistant");
            }
        }

        public bool Openonhover
        {
            get
            {
                return _Openonhover;
            }
            set
            {
                _Openonhover = value;
                OnPropertyChanged("Openonhover");
            }
        }

        public bool ReloadPageAuto
        {
            get
            {
                return _ReloadPageAuto;
            }
            set
            {
                _ReloadPageAuto = value;
                OnPropertyChanged("ReloadPageAuto");
            }
        }

        public bool ShowStats
        {
            get
            {
                return _ShowStats;
            }
            set
            {
                _ShowStats = value;
                OnPropertyChanged("ShowStats");
            }
        }
    }
}
