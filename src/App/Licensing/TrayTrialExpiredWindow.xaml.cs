using System.Windows;

namespace App.Licensing
{
    /// <summary>
    /// The tray notice that the trial or subscription has expired.
    /// </summary>
    public sealed partial class TrayTrialExpiredWindow : Window
    {
        public TrayTrialExpiredWindow()
        {
            InitializeComponent();
        }
    }
}
