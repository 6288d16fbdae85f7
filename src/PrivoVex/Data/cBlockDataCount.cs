/*
 * Carries three block counters and a scan date, which XmlSerializer writes as a BlockDataCount
 * type with the elements AB, TK, TR and SD. Every setter stores the value and then notifies under
 * the property's name, even when the value is unchanged. The counters are plain ints with no range
 * check, so negative values are accepted.
 */
using System;
using System.Xml.Serialization;

namespace PrivoVex.Data
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "BlockDataCount")]
    public class cBlockDataCount : PropertyChanges
    {
        private int _nAdBlockerCount;

        [XmlElement("AB")]
        public int nAdBlockerCount
        {
            get
            {
                return _nAdBlockerCount;
            }
            set
            {
                _nAdBlockerCount = value;
                OnPropertyChanged("nAdBlockerCount");
            }
        }

        private int _nTrackerCount;

        [XmlElement("TK")]
        public int nTrackerCount
        {
            get
            {
                return _nTrackerCount;
            }
            set
            {
                _nTrackerCount = value;
                OnPropertyChanged("nTrackerCount");
            }
        }

        private int _nThreatsCount;

        [XmlElement("TR")]
        public int nThreatsCount
        {
            get
            {
                return _nThreatsCount;
            }
            set
            {
                _nThreatsCount = value;
                OnPropertyChanged("nThreatsCount");
            }
        }
        /// <summary>
        /// Unlike the counters, the date is a string, so no date format is enforced.
        /// </summary>
        private string _sScanDate;

        [XmlElement("SD")]
        public string sScanDate
        {
            get
            {
                return _sScanDate;
            }
            set
            {
                _sScanDate = value;
                OnPropertyChanged("sScanDate");
            }
        }
    }
}
