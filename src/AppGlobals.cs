using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.ServiceModel;
using Microsoft.Win32;
using PrivoVex.Utility;

/// <summary>
/// The program's shared settings, registry access and log.
/// </summary>
public static class AppGlobals
{
    /// <summary>
    /// Name of the settings file in the app data folder.
    /// </summary>
    public const string SqliteServiceFile = "PrivoVexSettings.db";

    /// <summary>
    /// The program's own key under HKEY_CURRENT_USER.
    /// </summary>
    internal const string RegistryKeyPath = @"Software\PrivoVex";

    /// <summary>
    /// The install key that SetInstallRegistryValue writes, under HKEY_CURRENT_USER.
    /// </summary>
    internal const string InstallRegistryKeyPath = @"Software\PrivoVex\Install";

    private const string LogFileName = "PrivoVex.log";

    /// <summary>
    /// The loaded block rules by rule type; empty until the caller fills it.
    /// </summary>
    public static Dictionary<PrivoVex.Base.cEnums.eRuleType, List<BlockRuleSettings>> lstRules = new Dictionary<PrivoVex.Base.cEnums.eRuleType, List<BlockRuleSettings>>();

    /// <summary>
    /// The user's settings that the rule engine reads; the caller hands them on from SettingManager.
    /// </summary>
    public static SettingsAppData settingsAppData = new SettingsAppData();

    /// <summary>
    /// The program's current registration details.
    /// </summary>
    public static PrivoVex.Base.RegDetails oRegDetails = new PrivoVex.Base.RegDetails();

    /// <summary>
    /// The text that replaces "StopAd" in the crypto-mining script.
    /// </summary>
    public static string sStopAd = "PrivoVex";

    /// <summary>
    /// The scriptlet library's text, set by the caller.
    /// </summary>
    public static string sScriptletLibrary = string.Empty;

    /// <summary>
    /// The rules folder under the user path.
    /// </summary>
    public static string sSourceFolder = "Rules";

    private static readonly object logLock = new object();

    /// <summary>
    /// A value from the program's registry key, or the default when it is missing or doesn't
    /// convert to T.
    /// </summary>
    public static T GetRegistryValue<T>(string sName, T defaultValue)
    {
        try
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
            {
                object value = key?.GetValue(sName);
                return value == null ? defaultValue : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
        }
        catch (Exception ex)
        {
            ElmHandler.Add("AppGlobals|GetRegistryValue|" + sName, ex);
            return defaultValue;
        }
    }

    /// <summary>
    /// Writes a value to the program's registry key.
    /// </summary>
    public static void SetRegistryValue(string sName, object value, RegistryValueKind kind)
    {
        WriteRegistryValue(RegistryKeyPath, sName, value, kind);
    }

    /// <summary>
    /// Writes a value to the install key.
    /// </summary>
    public static void SetInstallRegistryValue(string sName, object value, RegistryValueKind kind)
    {
        WriteRegistryValue(InstallRegistryKeyPath, sName, value, kind);
    }

    private static void WriteRegistryValue(string sKeyPath, string sName, object value, RegistryValueKind kind)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(sKeyPath))
        {
            key.SetValue(sName, value, kind);
        }
    }

    /// <summary>
    /// Address of the country-code service (setting "urlcc").
    /// </summary>
    public static string GetCountryCodeUrl()
    {
        return GetRegistryValue<string>("urlcc", "https://cc.example/ProductPrice.svc/GetCountryCode");
    }

    /// <summary>
    /// Address of the public-address service (setting "urlip").
    /// </summary>
    public static string GetIpUrl()
    {
        return GetRegistryValue<string>("urlip", "https://cc.example/ProductPrice.svc/GetIP");
    }

    /// <summary>
    /// Address of the folder of parameter files, ending in '/' (setting "urlparams").
    /// </summary>
    public static string GetParamsUrl()
    {
        return GetRegistryValue<string>("urlparams", "https://cc.example/params/");
    }

    /// <summary>
    /// The local file that a downloaded parameter file is saved to.
    /// </summary>
    public static string GetParamsFilePath()
    {
        return Path.Combine(new AppDataLocator().GetAppDataPath(), "params.ini");
    }

    /// <summary>
    /// A new client of the client service, at the address of the setting "urlclientservice".
    /// </summary>
    public static PooledRequest CreatePooledRequest()
    {
        return new PooledRequest(new NetTcpBinding(SecurityMode.None),
            new EndpointAddress(GetRegistryValue<string>("urlclientservice", "net.tcp://127.0.0.1:8745/PrivoVex/ClientService")));
    }

    /// <summary>
    /// The program's one log writer: a line to the log file in the app data folder.
    /// </summary>
    private static void WriteLogLine(string sText)
    {
        try
        {
            lock (logLock)
            {
                File.AppendAllText(Path.Combine(new AppDataLocator().GetAppDataPath(), LogFileName),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + sText + Environment.NewLine);
            }
        }
        catch (IOException)
        {
            // A log that can't be written is not a reason to stop the caller.
        }
    }

    /// <summary>
    /// The parameter code's log.
    /// </summary>
    public static class TextLog
    {
        public static void Write(string sFormat, params object[] args)
        {
            WriteLogLine(args.Length == 0 ? sFormat : string.Format(CultureInfo.InvariantCulture, sFormat, args));
        }

        public static void Write(string sText, Exception ex) => ElmHandler.Add(sText, ex);
    }

    /// <summary>
    /// The rule engine's and the dispatcher's log.
    /// </summary>
    public static class Logger
    {
        public static void WriteLog(string sSource, Exception ex) => ElmHandler.Add(sSource, ex);

        public static void WriteLog(string sSource, string sMessage) => ElmHandler.Add(sSource, sMessage);

        public static void log_error(string sMessage) => WriteLogLine(sMessage);

        public static void log_error(string sSource, Exception ex) => ElmHandler.Add(sSource, ex);
    }

    /// <summary>
    /// The error log.
    /// </summary>
    public static class ElmHandler
    {
        public static void Add(string sSource, Exception ex)
        {
            WriteLogLine(sSource + " " + ex);
        }

        public static void Add(string sSource, string sMessage)
        {
            WriteLogLine(sSource + " " + sMessage);
        }
    }
}
