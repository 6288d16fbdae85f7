/*
 * Forms the root of an XML scan report: product and database versions, scan dates, counts, system
 * information, a set of Col label strings and the list of block entries. The class only holds
 * these values as auto-properties with XML element names and gathers none of them itself.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using PrivoVex.Data;

namespace PrivoVex.Setting
{
    [Serializable]
    [XmlTypeAttribute("ScanResult")]
    public class ScanResultData
    {
        /// <summary>
        /// Starting with an empty list lets code add entries right after construction without a
        /// null check, though the public setter can still replace the list with null.
        /// </summary>
        public ScanResultData()
        {
            lstScanResult = new List<cBlockData>();
        }

        [XmlElement("Name")]
        public string sAppName
        {
            get;
            set;
        }

        [XmlElement("Copyright")]
        public string sCopyright
        {
            get;
            set;
        }

        [XmlElement("ProductDetails")]
        public string sProductDetails
        {
            get;
            set;
        }
        [XmlElement("ProductVersion")]
        public string sProductVersion
        {
            get;
            set;
        }
        [XmlElement("DatabaseVersion")]
        public string sDatabaseVersion
        {
            get;
            set;
        }
        [XmlElement("ScanDate")]
        public string sLastScanDate
        {
            get;
            set;
        }

        [XmlElement("ScanDateTime")]
        public string sScanDateTime
        {
            get;
            set;
        }

        [XmlElement("ItemBlockedITem")]
        public string sItemBlockedITem
        {
            get;
            set;
        }

        /// <summary>
        /// Despite its prefix this is an int, so it is written as a number and defaults to 0, while
        /// the neighbouring counts are strings.
        /// </summary>
        [XmlElement("ItemFound")]
        public int sTotalItemFound
        {
            get;
            set;
        }

        [XmlElement("ItemCount")]
        public string sTotalItemCount
        {
            get;
            set;
        }

        /// <summary>
        /// Two pairs of properties carry versions under different element names. sProductVersion is
        /// written as ProductVersion, while the property named ProductVersion is written as
        /// AppVersion. In the same way, sDatabaseVersion and DatabaseVersion map to DatabaseVersion
        /// and DBVersion. Readers must match by element name, not property name.
        /// </summary>
        [XmlElement("AppVersion")]
        public string ProductVersion
        {
            get;
            set;
        }

        [XmlElement("DBVersion")]
        public string DatabaseVersion
        {
            get;
            set;
        }

        [XmlElement("SystemInformation")]
        public string sSystemInformation
        {
            get;
            set;
        }

        [XmlElement("OperationSystem")]
        public string OperationSystem
        {
            get;
            set;
        }

        [XmlElement("ComputerName")]
        public string ComputerName
        {
            get;
            set;
        }


        [XmlElement("Board")]
        public string BoardMaker
        {
            get;
            set;
        }


        [XmlElement("ProcessorName")]
        public string ProcessorName
        {
            get;
            set;
        }


        [XmlElement("PhysicalMemory")]
        public string PhysicalMemory
        {
            get;
            set;
        }


        [XmlElement("CardInfo")]
        public string GraphicsCardInfo
        {
            get;
            set;
        }

        [XmlElement("ColAppName")]
        public string ColAppName
        {
            get;
            set;
        }

        [XmlElement("ColType")]
        public string ColTypeName
        {
            get;
            set;
        }

        [XmlElement("ColDateTime")]
        public string ColDateandTime
        {
            get;
            set;
        }

        [XmlElement("ColDomain")]
        public string ColDomainName
        {
            get;
            set;
        }

        [XmlElement("ColSource")]
        public string ColSourceName
        {
            get;
            set;
        }

        [XmlElement("ColBlockElement")]
        public string ColBlockElementName
        {
            get;
            set;
        }

        /// <summary>
        /// With XmlElement on a List, XmlSerializer writes each entry as its own ScanResults
        /// element directly under the root, with no enclosing element. Each entry holds only the
        /// fields of cBlockData that are not marked XmlIgnore.
        /// </summary>
        [XmlElement("ScanResults")]
        public List<cBlockData> lstScanResult
        {
            get;
            set;
        }
    }
}
