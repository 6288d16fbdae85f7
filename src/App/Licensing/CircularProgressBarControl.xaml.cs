/*
 * Loads the control's markup, then binds it to a new CircularProgressBarViewModel as its data
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
namespace App.Licensing
{
    public sealed partial class UcCircularProgressBar : UserControl
    {
        public UcCircularProgressBar()
        {
            InitializeComponent();
            // Each control instance gets its own separate view model.
            DataContext = new CircularProgressBarViewModel();
        }
    }
}
