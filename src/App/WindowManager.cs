using System.Linq;
using System.Windows;

namespace App
{
    /// <summary>
    /// The program's windows.
    /// </summary>
    public static class WindowManager
    {
        /// <summary>
        /// Closes the program's open windows of that name.
        /// </summary>
        public static void CloseWindows(string sName)
        {
            foreach (Window window in Application.Current.Windows.Cast<Window>().Where(w => w.Name == sName).ToList())
                window.Close();
        }

        /// <summary>
        /// Shows and activates the main window, made when it isn't yet.
        /// </summary>
        public static void ShowMainWindow()
        {
            Window main = MainWindow.Current ?? new MainWindow();
            main.Show();
            if (main.WindowState == WindowState.Minimized)
                main.WindowState = WindowState.Normal;
            main.Activate();
        }
    }
}
