using System;
using System.IO;
using Microsoft.Win32;

/// <summary>
/// Points the program's app data folder at a folder of this test run; the tests that use the
/// program's registry key clear it before and after.
/// </summary>
internal static class TestEnv
{
    private static readonly string root = Path.Combine(Path.GetTempPath(), "PrivoVexTests-" + Guid.NewGuid().ToString("N"));

    static TestEnv()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(root, "data"));
    }

    public static string AppData => new AppDataLocator().GetAppDataPath();

    public static string SettingsFile => Path.Combine(AppData, AppGlobals.SqliteServiceFile);

    public static void ClearRegistry()
    {
        Registry.CurrentUser.DeleteSubKeyTree(AppGlobals.RegistryKeyPath, false);
    }

    public static object GetRegistry(string name, string keyPath = AppGlobals.RegistryKeyPath)
    {
        using (var key = Registry.CurrentUser.OpenSubKey(keyPath))
            return key?.GetValue(name);
    }

    public static int FreePort()
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static void SetRegistry(string name, object value)
    {
        using (var key = Registry.CurrentUser.CreateSubKey(AppGlobals.RegistryKeyPath))
            key.SetValue(name, value);
    }

    /// <summary>
    /// A settings store with no file yet and an empty registry key.
    /// </summary>
    public static void FreshSettings()
    {
        ClearRegistry();
        File.Delete(SettingsFile);
    }
}
