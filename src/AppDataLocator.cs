using System;
using System.IO;

/// <summary>
/// The program's folders.
/// </summary>
public sealed class AppDataLocator
{
    private const string sProductFolder = "PrivoVex";

    /// <summary>
    /// The folder of the settings file and the logs, made when missing.
    /// </summary>
    public string GetAppDataPath()
    {
        string sPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), sProductFolder);
        Directory.CreateDirectory(sPath);
        return sPath;
    }

    /// <summary>
    /// The user's local folder of the program.
    /// </summary>
    public string GetUserPath()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), sProductFolder);
    }
}
