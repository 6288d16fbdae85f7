using System.Windows;

namespace App
{
    /// <summary>
    /// The program's main window. Its DataContext is the main view model; its title shows the
    /// screen asked for.
    /// </summary>
    public sealed class MainWindow : Window
    {
        /// <summary>
        /// The main window, once it is made.
        /// </summary>
        public static MainWindow Current;

        public MainWindow()
        {
            Current = this;
            DataContext = new MainViewModel();
            SetBinding(TitleProperty, "eScreen");
        }
    }
}
