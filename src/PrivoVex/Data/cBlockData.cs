/*
 * Describes one blocked request: the URL, referring host, domain, insert date and the process and
 * product behind it, plus numeric identifiers and a category. The type is set up for two
 * serializers. As [Serializable], every field takes part in binary serialization, while
 * XmlSerializer writes it as a BlockData type with short element names and skips all XmlIgnore
 * members. Unlike the other classes here that derive from PropertyChanges, its setters only store
 * the value and raise no change notification, so a binding shows a later assignment only if it
 * reads the property again.
 */
using PrivoVex.Base;
using System;
using System.Xml.Serialization;

namespace PrivoVex.Data
{
    [Serializable]
    [XmlTypeAttribute(TypeName = "BlockData")]
    public class cBlockData : PropertyChanges
    {
        #region fields
        private int _nBlockID;
        private cEnums.eBlockCategory _oBlockCategory;
        private ulong _nSessionID;
        private string _nBlockURL;
        private string _nDomainName;
        private string _nRefererHost;
        private string _nInsertDate;
        private int _nRuleID;
        private int _nTypeID;
        private int _nFilterID;
        private int _nDomainID;
        private int _nProcessID;
        private string _sProcessName;
        private string _sProductName;
        private string _sProductFilePath;
        private string _sBlockCategory;
        private string _sIcon;
        private bool _nIsIcon;
        private bool _nIsAUC;
        #endregion


        #region properties
        /// <summary>
        /// This and the other identifier properties through nProcessID, along with oBlockCategory,
        /// nSessionID, nIsIcon and nIsAUC, are XmlIgnore. After an XML round trip they come back as
        /// 0, false or the enum's default value, so only the string members survive.
        /// </summary>
        [XmlIgnore]
        public int nBlockID
        {
            get
            {
                return _nBlockID;
            }
            set
            {
                _nBlockID = value;
            }
        }

        [XmlIgnore]
        public cEnums.eBlockCategory oBlockCategory
        {
            get
            {
                return _oBlockCategory;
            }
            set
            {
                _oBlockCategory = value;
            }
        }
        /// <summary>
        /// This is an unsigned 64-bit value and, like the identifiers, is left out of the XML.
        /// </summary>
        [XmlIgnore]
        public ulong nSessionID {
            get
            {
                return _nSessionID;
            }
            set
            {
                _nSessionID = value;
            }
        }
 
        /// <summary>
        /// The string members with XmlElement attributes are written under two-letter names (BU,
        /// SC, DN, ID, PN, BC). Readers of the XML match those names rather than the property
        /// names, so a property can be renamed freely, but changing an attribute stops earlier XML
        /// from mapping back.
        /// </summary>
        [XmlElement("BU")]
        public string nBlockURL
        {
            get
            {
                return _nBlockURL;
            }
            set
            {
                _nBlockURL = value;
            }
        }

        [XmlElement("SC")]
        public string nRefererHost
        {
            get
            {
                return _nRefererHost;
            }
            set
            {
                _nRefererHost = value;
            }
        }

        [XmlElement("DN")]
        public string nDomainName
        {
            get
            {
                return _nDomainName;
            }
            set
            {
                _nDomainName = value;
            }
        }

        /// <summary>
        /// The insert date is kept as text, and this class never parses or validates it, so its
        /// format is whatever the assigning code supplies.
        /// </summary>
        [XmlElement("ID")]
        public string nInsertDate
        {
            get
            {
                return _nInsertDate;
            }
            set
            {
                _nInsertDate = value;
            }
        }

        [XmlIgnore]
        public int nRuleID
        {
            get
            {
                return _nRuleID;
            }
            set
            {
                _nRuleID = value;
            }
        }

        [XmlIgnore]
        public int nTypeID {
            get {
                return _nTypeID;
            }
            set {
                _nTypeID = value;
            }
        }

        [XmlIgnore]
        public int nFilterID {
            get {
                return _nFilterID;
            }
            set {
                _nFilterID = value;
            }
        }

        [XmlIgnore]
        public int nDomainID
        {
            get
            {
                return _nDomainID;
            }
            set
            {
                _nDomainID = value;
            }
        }

        [XmlIgnore]
        public int nProcessID
        {
            get
            {
                return _nProcessID;
            }
            set
            {
                _nProcessID = value;
            }
        }

        /// <summary>
        /// This public property has no XML attribute, so XmlSerializer still writes it under the
        /// element name sProcessName; the same holds for sProductFilePath and sIcon.
        /// </summary>
        public string sProcessName
        {
            get
            {
                return _sProcessName;
            }
            set
            {
                _sProcessName = value;
            }
        }

        [XmlElement("PN")]
        public string sProductName
        {
            get
            {
                return _sProductName;
            }
            set
            {
                _sProductName = value;
            }
        }

        public string sProductFilePath
        {
            get
            {
                return _sProductFilePath;
            }
            set
            {
                _sProductFilePath = value;
            }
        }

        [XmlElement("BC")]
        public string sBlockCategory
        {
            get
            {
                return _sBlockCategory;
            }
            set
            {
                _sBlockCategory = value;
            }
        }

        public string sIcon
        {
            get
            {
                return _sIcon;
            }
            set
            {
                _sIcon = value;
            }
        }

        [XmlIgnore]
        public bool nIsIcon
        {
            get
            {
                return _nIsIcon;
            }
            set
            {
                _nIsIcon = value;
            }
        }

        [XmlIgnore]
        public bool nIsAUC
        {
            get
            {
                return _nIsAUC;
            }
            set
            {
                _nIsAUC = value;
            }
        }
        #endregion
    }
}
