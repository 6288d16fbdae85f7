using System;
using System.Globalization;
using System.IO;
using Microsoft.Win32;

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

    private const string LogFileName = "PrivoVex.log";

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
