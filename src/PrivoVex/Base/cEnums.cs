/*
 * Collects the enum types used across the program inside the sealed class cEnums, so each is
 * written as cEnums.Name. Several enums attach strings to their members through the GetExe, Image,
 * HideText and Description attributes. The same attribute holds different kinds of text in
 * different enums, such as a file name, a resource key or a command string.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Web;
using PrivoVex.Helper;

namespace PrivoVex.Base
{
    /// <summary>
    /// Serves only as a container for the nested enums and declares no members of its own.
    /// </summary>
    public sealed class cEnums
    {
        /// <summary>
        /// No explicit values, so ALL is 0 and DISALLOW_CONNECTION is 4.
        /// </summary>
        public enum ConnectionFilter
        {
            ALL,
            ALLOW_CONNECTION,
            FIREWALL_ON_STATUS,
            FIREWALL_OFF_STATUS,
            DISALLOW_CONNECTION,
        }

        /// <summary>
        /// Numbering starts at 1, so ProcessDetails is 1 and FirewallLog is 5; the default value 0
        /// of this type matches no member.
        /// </summary>
        public enum LogSection
        {
            ProcessDetails=1,
            BlockDetails,
            DomainDetails,
            BlockDetailsTrial,
            FirewallLog
        }

        /// <summary>
        /// Also starts at 1, while DatabaseTable below lists the same five names from 0.
        /// GeneralSetting is 1 here but 0 there, so convert between the two by name, not by casting
        /// the integer.
        /// </summary>
        public enum SettingsPage
        {
            GeneralSetting=1,
            WebAssistant,
            CustomRules,
            AdsFilter,
            GeoFilter
        }

        /// <summary>
        /// The tables of the settings file.
        /// </summary>
        public enum DatabaseTable
        {
            GeneralSetting,
            WebAssistant,
            CustomRules,
            AdsFilter,
            GeoFilter
        }

        /// <summary>
        /// Values run from 1 to 11. Each member carries an executable file name, a display text, a
        /// WPF pack URI to an image resource and a HideText string, which is "1" for the first five
        /// members and "0" for the rest.
        /// </summary>
        public enum cApplication
        {
            [Description("uTorrent")]
            [GetExe("utorrentie.exe")]
            [Image("pack://application:,,,/Resources/Images/uTorrent.png")]
            [HideText("1")]
            UTORRENTIE = 1,

            [GetExe("Solitaire.exe")]
            [Description("Microsoft Solitaire")]
            [Image("pack://application:,,,/Resources/Images/solitaire.png")]
            [HideText("1")]
            SOLITAIRE = 2,

            [GetExe("bittorrentie.exe")]
            [Description("Bit Torrent")]
            [Image("pack://application:,,,/Resources/Images/BitTorrent.png")]
            [HideText("1")]
            BITTORRENTIE = 3,

            [GetExe("bittorrent.exe")]
            [Description("Bit Torrent")]
            [Image("pack://application:,,,/Resources/Images/BitTorrent.png")]
            [HideText("1")]
            BITTORRENT = 4,

            [GetExe("TeamViewer.exe")]
            [Description("Team Viewer")]
            [Image("pack://application:,,,/Resources/Images/TeamViewer.png")]
            [HideText("1")]
            TEAMVIEWER = 5,

            [GetExe("ucbrowser.exe")]
            [Description("UC Browser")]
            [Image("pack://application:,,,/Resources/Images/ucbrowser.png")]
            [HideText("0")]
            UCBROWSER = 6,

            [GetExe("ybrowser.exe")]
            [Description("Avant")]
            [Image("pack://application:,,,/Resources/Images/Avant.png")]
            [HideText("0")]
            AVANT = 7,

            [GetExe("vivaldi.exe")]
            [Description("Vivaldi")]
            [Image("pack://application:,,,/Resources/Images/vivaldi.png")]
            [HideText("0")]
            VIVALDI = 8,

            [GetExe("Maxthon.exe")]
            [Description("Maxthon")]
            [Image("pack://application:,,,/Resources/Images/maxthon.png")]
            [HideText("0")]
            MAXTHON = 9,

            [GetExe("Spotify.exe")]
            [Description("Spotify")]
            [Image("pack://application:,,,/Resources/Images/spotify.png")]
            [HideText("0")]
            SPOTIFY = 10,

            [GetExe("brave.exe")]
            [Description("Brave")]
            [Image("pack://application:,,,/Resources/Images/brave_browser.png")]
            [HideText("0")]
            BRAVE = 11
        }

        /// <summary>
        /// Values 1 to 8 carry only an executable name and an image; three members share one image
        /// and two share another. Values 9 to 18 repeat the cApplication entries with the same
        /// attributes but shifted by 8, so UTORRENTIE is 1 there and 9 here, and cApplication's
        /// value 11 has no counterpart. Match the two enums by name or attribute, not by number.
        /// </summary>
        public enum cBrowsersName
        {
            [GetExe("microsoftedge.exe")]
            [Image("pack://application:,,,/Resources/Images/Microsoftedge.png")]
            MICROSOFTEDGE=1,

            [GetExe("msedge.exe")]
            [Image("pack://application:,,,/Resources/Images/Microsoftedge.png")]
            MICROSOFTEDGE_N=2,

            [GetExe("microsoftedgecp.exe")]
            [Image("pack://application:,,,/Resources/Images/Microsoftedge.png")]
            MICROSOFTEDGE_S=3,

            [GetExe("chrome.exe")]
            [Image("pack://application:,,,/Resources/Images/chrome.png")]
            CHROME=4,

            [GetExe("opera.exe")]
            [Image("pack://application:,,,/Resources/Images/opera.png")]
            OPERA=5,

            [GetExe("iexplore.exe.mui")]
            [Image("pack://application:,,,/Resources/Images/internet_explorer.png")]
            INTERNETEXPLORER=6,

            [GetExe("iexplore.exe")]
            [Image("pack://application:,,,/Resources/Images/internet_explorer.png")]
            INTERNETEXPLORER_1=7,

            [GetExe("firefox.exe")]
            [Image("pack://application:,,,/Resources/Images/firefox.png")]
            FIREFOX=8,


            [GetExe("utorrentie.exe")]
            [Description("uTorrent")]
            [Image("pack://application:,,,/Resources/Images/uTorrent.png")]
            [HideText("1")]
            UTORRENTIE = 9,

            [GetExe("Solitaire.exe")]
            [Description("Microsoft Solitaire")]
            [Image("pack://application:,,,/Resources/Images/solitaire.png")]
            [HideText("1")]
            SOLITAIRE = 10,

            [GetExe("bittorrentie.exe")]
            [Description("Bit Torrent")]
            [Image("pack://application:,,,/Resources/Images/BitTorrent.png")]
            [HideText("1")]
            BITTORRENTIE = 11,

            [GetExe("bittorrent.exe")]
            [Description("Bit Torrent")]
            [Image("pack://application:,,,/Resources/Images/BitTorrent.png")]
            [HideText("1")]
            BITTORRENT = 12,

            [GetExe("TeamViewer.exe")]
            [Description("Team Viewer")]
            [Image("pack://application:,,,/Resources/Images/TeamViewer.png")]
            [HideText("1")]
            TEAMVIEWER = 13,

            [GetExe("ucbrowser.exe")]
            [Description("UC Browser")]
            [Image("pack://application:,,,/Resources/Images/ucbrowser.png")]
            [HideText("0")]
            UCBROWSER = 14,

            [GetExe("ybrowser.exe")]
            [Description("Avant")]
            [Image("pack://application:,,,/Resources/Images/Avant.png")]
            [HideText("0")]
            AVANT = 15,

            [GetExe("vivaldi.exe")]
            [Description("Vivaldi")]
            [Image("pack://application:,,,/Resources/Images/vivaldi.png")]
            [HideText("0")]
            VIVALDI = 16,

            [GetExe("Maxthon.exe")]
            [Description("Maxthon")]
            [Image("pack://application:,,,/Resources/Images/maxthon.png")]
            [HideText("0")]
            MAXTHON = 17,

            [GetExe("Spotify.exe")]
            [Description("Spotify")]
            [Image("pack://application:,,,/Resources/Images/spotify.png")]
            [HideText("0")]
            SPOTIFY = 18,
        }

        /// <summary>
        /// Numbered 1 to 5 in declaration order.
        /// </summary>
        public enum eAllUpdateSettings
        {
            LoadProcess = 1,
            LoadCustomRules,
            ReloadDatabase,
            LoadRules,
            LoadCryptoMining,
        }

        /// <summary>
        /// Here GetExe and Image hold identifier strings rather than file names or URIs; All, value
        /// 3, carries neither.
        /// </summary>
        public enum eBlockCategory
        {
            [GetExe("IDS_SCANTYPE_TITLE2")]
            [Image("IDS_OVERVIEW_TOTAL_ADS")]
            Ads,

            [GetExe("IDS_SCANTYPE_TITLE3")]
            [Image("IDS_OVERVIEW_TOTAL_TRACKER")]
            Tracker,

            [GetExe("IDS_SCANTYPE_TITLE4")]
            [Image("IDS_OVERVIEW_TOTAL_THREATS")]
            Threats,

            All
        }

        /// <summary>
        /// Values are explicit and not in declaration order. SUCCESS is 200 while NONE is 0, so
        /// test against SUCCESS rather than treating zero as success. EnumMember marks each member
        /// for data-contract serialization, where members are written by name.
        /// </summary>
        public enum eErrorCodes
        {
            [EnumMember]
            NONE = 0,
            [EnumMember]
            SUCCESS = 200,
            [EnumMember]
            FAILED = 55,
            [EnumMember]
            CLIENT_COMMUNICATION_FAILED = 236,
            [EnumMember]
            CLIENT_SERVICE_NOT_RUNNING = 61,
            [EnumMember]
            REQUEST_ALREADY_IN_PROCESS = 57,
            [EnumMember]
            INVALID_DATA = 226,
            [EnumMember]
            SDK_NOT_INITIALIZED = 2,
            [EnumMember]
            SCAN_ABORTED_BY_USER = 3,
        }

        /// <summary>
        /// NOMORE (1) and DatabaseDetail (7) carry no GetExe string; every other member maps to
        /// one.
        /// </summary>
        public enum eRuleType
        {
            NOMORE = 1,
            [GetExe("Url")]
            URLBLOCK = 2,
            [GetExe("Whitelist")]
            WHITELIST = 3,
            [GetExe("Css")]
            CSSELEMENT = 4,
            [GetExe("CssInject")]
            CSSINJECT = 5,
            [GetExe("JsInject")]
            JSELEMENT = 6,
            DatabaseDetail = 7,
            [GetExe("WebProtection")]
            WebProtection = 8,
            [GetExe("SSL")]
            SSL = 9,
            [GetExe("SSLEXE")]
            SSLEXE = 10,
            [GetExe("AUCWebProtection")]
            AUCWebProtection = 11
        }

        /// <summary>
        /// Implicitly numbered 1 to 9, each with a GetExe string.
        /// </summary>
        public enum eUserActions
        {
            [GetExe("BGFL_ThisWebsite_Off")]
            WEBSITEOFF = 1,
            [GetExe("BGFL_ThisWebsite_On")]
            WEBSITEON,
            [GetExe("BGFL_ReportProblemClick")]
            REPORTPROBLEM,
            [GetExe("BGFL_StatsAdsClick")]
            STATSADSCLICK,
            [GetExe("BGFL_StatsTrackersClick")]
            STATSTRACKERSCLICK,
            [GetExe("BGFL_ThisWebsite_unlock")]
            UNLOCKFROMWEB,
            [GetExe("BGFL_BuyNowcClick")]
            OPENINAPPPURCHASE,
            [GetExe("BGFL_MoreInfoClick")]
            TUTORIAL,
            [GetExe("BGFL_HideWebAssistant")]
            HIDEWEBASSIST
        }


        /// <summary>
        /// NONE is 0 and has no string. The twelve commands, numbered 1 to 12, each carry their
        /// command text in GetExe, which mixes hyphenated and camel-case forms.
        /// </summary>
        public enum eWebAssistantCommand
        {
            NONE,
            [GetExe("open-settings")]
            OPENSETTINGS,
            [GetExe("remove-exception")]
            REMOVEEXCEPTION,
            [GetExe("add-exception")]
            ADDEXCEPTION,
            [GetExe("user-action")]
            USERACTION,
            [GetExe("open-chat")]
            OPENCHAT,
            [GetExe("blockedRule")]
            BLOCKEDRULE,
            [GetExe("undo-blocked-rule")]
            UNDOBLOCKEDRULE,
            [GetExe("open-filter-editor")]
            OPENFILTEREDITOR,
            [GetExe("open-dashboard")]
            OPENDASHBOARD,
            [GetExe("open-ads-blocked")]
            OPENADSBLOCKED,
            [GetExe("open-trackers-blocked")]
            OPENTRACKERSBLOCKED,
            [GetExe("page-counters")]
            PAGECOUNTERS
        }
       
    }
    
}
