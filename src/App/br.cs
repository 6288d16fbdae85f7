using System.Linq;
using System.Windows;

/// <summary>
/// The program's windows.
/// </summary>
public static class br
{
    /// <summary>
    /// Closes the program's open windows of that name.
    /// </summary>
    public static void ahc(string sName)
    {
        foreach (Window window in Application.Current.Windows.Cast<Window>().Where(w => w.Name == sName).ToList())
            window.Close();
    }

    /// <summary>
    /// Shows and activates the main window, made when it isn't yet.
    /// </summary>
    public static void ahe()
    {
        Window main = l1lilliIililI.fbr ?? new l1lilliIililI();
        main.Show();
        if (main.WindowState == WindowState.Minimized)
            main.WindowState = WindowState.Normal;
        main.Activate();
    }
}
