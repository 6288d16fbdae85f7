/*
 * Groups the program's enumerations as nested types of one sealed class, so callers name them as
 * cEnumsAll.AppScreen, cEnumsAll.eScanStatus and so on. Several enums tag their members with
 * EnumString or CultureCode attributes from PrivoVex.Helper, which pair each member with a string
 * key, file name or culture code. The enums themselves contain no code that reads these
 * attributes. Some enums fix every value explicitly and others rely on C# numbering on from the
 * previous member, which matters wherever values are stored or compared as integers.
 */
using PrivoVex.Helper;

namespace PrivoVex.Base
{
    public sealed class cEnumsAll
    {

        /// <summary>
        /// Each screen has an explicit value, running without gaps from 0 to 54, so inserting or
        /// reordering members does not shift existing numbers as long as new members also get
        /// explicit values. Unknown is 0, which is also what default(AppScreen) and an unset field
        /// of this type hold.
        /// </summary>
        public enum AppScreen
        {
            Unknown = 0,
            Overview = 1,
            Scan = 2,
            ScanResult = 3,
            Finish = 4,
            ActivateNow = 5,
            Help = 6,
            MessageDialog = 7,
            Settings = 8,
            FalsePositive = 9,
            EnterLicense = 10,
            CheckForUpdate = 11,
            TechnicalSuport = 12,
            FAQs = 13,
            WebSite = 14,
            AboutUs = 15,
            Cleaning = 16,
            ViewIssuess = 17,
            ToolBox = 18,
            StartupManager = 19,
            TbSummary = 20,
            TbMalware = 21,
            TbSystem = 22,
            TbDisk = 23,
            TbWeb = 24,
            BuyNowSlider = 25,
            BuyNow = 26,
            AddExclusion = 27,
            CloseNag = 28,
            TrialNag = 29,
            ScanType = 30,
            MainWindow = 31,
            PurchaseNag = 32,
            TrialFinish = 33,
            OverviewWithPurchaseNag = 34,
            Update = 35,
            History = 36,
            AppUpdater = 37,
            Identity = 38,
            WebProtection = 39,
            ActionCenter = 40,
            RestoreConfirm = 41,
            InAppScreen = 42,
            EmailTo = 43,
            Account = 44,
            FreeTrailInAppScreen = 45,
            UpdateHistory = 46,
            Tutorial = 47,
            FeedBack = 48,
            HelpSupport = 49,
            AddBlocker = 50,
            SubsStats = 51,
            ReportIssue = 52,
            Checkout = 53,
            TrialActivate = 54
        }

        /// <summary>
        /// Where a navigation was asked from.
        /// </summary>
        public enum NavigationSource
        {
            /// <summary>
            /// This is the only member, so it takes the value 0 and is also the type's default.
            /// </summary>
            Menu
        }

        /// <summary>
        /// Only None is numbered. The rest count on from it: TaskSchedule is 1,
        /// RegistryDefault_64_32_view 2, Registry32View 3 and StartupFolder 4. Both registry
        /// members carry the same IDS_STP_REG key, so a lookup from that string back to a member
        /// cannot tell them apart.
        /// </summary>
        public enum eStartupType
        {
            None = 0,
            [EnumString("IDS_STP_TASK")]
            TaskSchedule,
            [EnumString("IDS_STP_REG")]
            RegistryDefault_64_32_view,
            [EnumString("IDS_STP_REG")]
            Registry32View,
            [EnumString("IDS_STP_STARTUP")]
            StartupFolder
        }
        /// <summary>
        /// Members are numbered implicitly from 0 (Unknown) to 3 (DailyUpdate), and the attribute
        /// strings of the last three are database file names.
        /// </summary>
        public enum UpdateDatabase
        {
            [EnumString("")]
            Unknown,
            [EnumString("CompleteDatabase.db")]
            CompleteDatabase,
            [EnumString("MergedUpdate.db")]
            MergedUpdate,
            [EnumString("DailyUpdate.db")]
            DailyUpdate
        }

        /// <summary>
        /// Values are explicit and not contiguous, so casting an arbitrary integer can yield a
        /// value that matches no member; check it with Enum.IsDefined before relying on such a
        /// cast.
        /// </summary>
        public enum LanguageCode
        {
            [CultureCode("")]
            Chinese_PRC = 23,
            [CultureCode("")]
            Chinese_Hong_Kong_SAR = 24,
            [CultureCode("da")]
            Danish = 29,
            [CultureCode("nl")]
            Dutch_Standard = 30,
            [CultureCode("en")]
            English = 33,
            [CultureCode("fi")]
            Finnish = 47,
            [CultureCode("fr")]
            French_Standard = 48,
            [CultureCode("de")]
            German_Standard = 54,
            [CultureCode("it")]
            Italian_Standard = 66,
            [CultureCode("ja")]
            Japanese = 68,
            [CultureCode("ko")]
            Korean = 69,
            Norwegian_Nynorsk = 76,
            [CultureCode("no")]
            Norwegian_Bokmal = 77,
            [CultureCode("pl")]
            Polish = 78,
            [CultureCode("pt")]
            Portuguese_Portugal = 79,
            [CultureCode("")]
            Portuguese_Brazil = 80,
            [CultureCode("ru")]
            Russian = 84,
            [CultureCode("es")]
            Spanish_Spain = 92,
            [CultureCode("sv")]
            Swedish = 112,
            [CultureCode("sv-fi")]
            Swedish_Finland = 113
        }
        /// <summary>
        /// Members are numbered implicitly from None at 0 to UNINSTALL at 3, and each member after
        /// None carries its lower-case name as its attribute string.
        /// </summary>
        public enum ProductAction
        {
            [EnumString("")]
            None,
            [EnumString("install")]
            INSTALL,
            [EnumString("purchase")]
            PURCHASE,
            [EnumString("uninstall")]
            UNINSTALL
        }

        /// <summary>
        /// Values follow the Windows shell CSIDL constants. The CSIDL_FLAG_* members are bit flags
        /// rather than folders: CREATE 32768 (0x8000), DONT_VERIFY 16384 (0x4000), NO_ALIAS 4096
        /// (0x1000) and PER_USER_INIT 2048 (0x800) all fall inside FLAG_MASK 65280 (0xFF00), while
        /// every folder value is below 256. A folder and flags can therefore be combined with
        /// bitwise OR and split again with the mask, for example CSIDL_APPDATA | CSIDL_FLAG_CREATE
        /// = 26 | 32768 = 32794.
        /// </summary>
        public enum ShellFolder
        {
            CSIDL_ADMINTOOLS = 48,
            CSIDL_ALTSTARTUP = 29,
            CSIDL_APPDATA = 26,
            CSIDL_BITBUCKET = 10,
            CSIDL_CDBURN_AREA = 59,
            CSIDL_COMMON_ADMINTOOLS = 47,
            CSIDL_COMMON_ALTSTARTUP = 30,
            CSIDL_COMMON_APPDATA = 35,
            CSIDL_COMMON_DESKTOPDIRECTORY = 25,
            CSIDL_COMMON_DOCUMENTS = 46,
            CSIDL_COMMON_FAVORITES = 31,
            CSIDL_COMMON_MUSIC = 53,
            CSIDL_COMMON_OEM_LINKS = 58,
            CSIDL_COMMON_PICTURES = 54,
            CSIDL_COMMON_PROGRAMS = 23,
            CSIDL_COMMON_STARTMENU = 22,
            CSIDL_COMMON_STARTUP = 24,
            CSIDL_COMMON_TEMPLATES = 45,
            CSIDL_COMMON_VIDEO = 55,
            CSIDL_COMPUTERSNEARME = 61,
            CSIDL_CONNECTIONS = 49,
            CSIDL_CONTROLS = 3,
            CSIDL_COOKIES = 33,
            CSIDL_DESKTOP = 0,
            CSIDL_DESKTOPDIRECTORY = 16,
            CSIDL_DRIVES = 17,
            CSIDL_FAVORITES = 6,
            CSIDL_FLAG_CREATE = 32768,
            CSIDL_FLAG_DONT_VERIFY = 16384,
            CSIDL_FLAG_MASK = 65280,
            CSIDL_FLAG_NO_ALIAS = 4096,
            CSIDL_FLAG_PER_USER_INIT = 2048,
            CSIDL_FONTS = 20,
            CSIDL_HISTORY = 34,
            CSIDL_INTERNET = 1,
            CSIDL_INTERNET_CACHE = 32,
            CSIDL_LOCAL_APPDATA = 28,
            CSIDL_MYDOCUMENTS = 12,
            CSIDL_MYMUSIC = 13,
            CSIDL_MYPICTURES = 39,
            CSIDL_MYVIDEO = 14,
            CSIDL_NETHOOD = 19,
            CSIDL_NETWORK = 18,
            CSIDL_PERSONAL = 5,
            CSIDL_PRINTERS = 4,
            CSIDL_PRINTHOOD = 27,
            CSIDL_PROFILE = 40,
            CSIDL_PROGRAM_FILES = 38,
            CSIDL_PROGRAM_FILES_COMMON = 43,
            CSIDL_PROGRAM_FILES_COMMONX86 = 44,
            CSIDL_PROGRAM_FILESX86 = 42,
            CSIDL_PROGRAMS = 2,
            CSIDL_RECENT = 8,
            CSIDL_RESOURCES = 56,
            CSIDL_RESOURCES_LOCALIZED = 57,
            CSIDL_SENDTO = 9,
            CSIDL_STARTMENU = 11,
            CSIDL_STARTUP = 7,
            CSIDL_SYSTEM = 37,
            CSIDL_SYSTEMX86 = 41,
            CSIDL_TEMPLATES = 21,
            CSIDL_WINDOWS = 36
        }

        /// <summary>
        /// None is -1, so it differs from default(eScanStatus), which is NotScanned at 0. Both
        /// carry the same IDS_NOT_SCANNED key, so they read the same through that string but
        /// compare unequal.
        /// </summary>
        public enum eScanStatus
        {
            [EnumString("IDS_NOT_SCANNED")]
            None = -1,
            [EnumString("IDS_NOT_SCANNED")]
            NotScanned = 0,
            [EnumString("IDS_SAFE")]
            Clean = 1,
            [EnumString("IDS_UNSAFE")]
            Infected = 2
        }
    }
}
