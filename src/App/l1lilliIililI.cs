using System.Windows;

/// <summary>
/// The program's main window. Its DataContext is the main view model; its title shows the
/// screen asked for.
/// </summary>
public sealed class l1lilliIililI : Window
{
    /// <summary>
    /// The main window, once it is made.
    /// </summary>
    public static l1lilliIililI fbr;

    public l1lilliIililI()
    {
        fbr = this;
        DataContext = new Illi1lIi11i1();
        SetBinding(TitleProperty, "eScreen");
    }
}
