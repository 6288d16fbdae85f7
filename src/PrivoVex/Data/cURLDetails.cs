/*
 * Holds traffic data for one URL, which XmlSerializer writes as a Websites type. Each setter
 * notifies under its property name. The numeric sizes nRequestSize and nResponseSize are
 * XmlIgnore, while the string totals are serialized. Setting a number does not update its string,
 * so the two stay in step only if callers set both.
 */
using System.Xml.Serialization;

namespace PrivoVex.Data
{
    /// <summary>
    /// Unlike the neighbouring data classes, this one has no [Serializable] attribute, so binary
    /// serialization is not enabled for it.
    /// </summary>
    [XmlTypeAttribute("Websites")]
    public class cURLDetails : PropertyChanges
    {

        private string _sURL;
        [XmlElement("URL")]
        public string sURL
        {
            get
            {
                return _sURL;
            }
            set
            {
                _sURL = value;
                OnPropertyChanged("sURL");
            }
        }

        private long _nRequestSize;
        [XmlIgnore]
        public long nRequestSize {
            get
            {
                return _nRequestSize;
            }
            set
            {
                _nRequestSize = value;
                OnPropertyChanged("nRequestSize");
            }
        }

        private long _nResponseSize;

        [XmlIgnore]
        public long nResponseSize {
            get
            {
                return _nResponseSize;
            }
            set
            {
                _nResponseSize = value;
                OnPropertyChanged("nResponseSize");
            }
        }

        private string _RequestSize;
        [XmlElement("DOWNLOADS")]
        public string sTotalRequestSize {
            get
            {
                return _RequestSize;
            }
            set
            {
                _RequestSize = value;
                OnPropertyChanged("sTotalRequestSize");
            }
        }

        private string _ResponseSize;
        [XmlElement("UPLOADS")]
        public string sTotalResponseSize
        {
            get
            {
                return _ResponseSize;
            }
            set
            {
                _ResponseSize = value;
                OnPropertyChanged("sTotalResponseSize");
            }
        }

        /// <summary>
        /// The date and time are stored as text under DATE_TIME, with no format enforced.
        /// </summary>
        private string _DateTime;
        [XmlElement("DATE_TIME")]
        public string sDatetime
        {
            get
            {
                return _DateTime;
            }
            set
            {
                _DateTime = value;
                OnPropertyChanged("sDatetime");
            }
        }
    }
}
