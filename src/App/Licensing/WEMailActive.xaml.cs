/*
 * Code-behind for a window with an email text box, which receives keyboard focus once the XAML is
 * loaded.
 */
namespace App.Licensing
{
    using PrivoVex.Base;
    using System.Windows;
    using System.Windows.Controls;

    public sealed partial class EmailActivateWindow : Window
    {
        public EmailActivateWindow()
        {
            this.InitializeComponent();
            ((UIElement)this.EmailTextBox).Focus();
        }

        public EmailActivateWindow(Window ownerWindow) : this()
        {
        }
    }
}
