using PrivoVex.Base;

/// <summary>
/// The main window's view model: the screen and the settings section asked for.
/// </summary>
public sealed class Illi1lIi11i1 : nh
{
    private cEnumsAll.AppScreen screen;

    private ili11llIlill.I1iIil1Il1II settingSection;

    public cEnumsAll.AppScreen eScreen
    {
        get
        {
            return screen;
        }
        set
        {
            screen = value;
            adh("eScreen");
        }
    }

    public ili11llIlill.I1iIil1Il1II eSettingSection
    {
        get
        {
            return settingSection;
        }
        set
        {
            settingSection = value;
            adh("eSettingSection");
        }
    }

    /// <summary>
    /// Records the screen and the settings section asked for. The status, flags, parameter and
    /// source of the request don't change what is recorded.
    /// </summary>
    public void ebc(cEnumsAll.AppScreen eAppScreen, eRegStats eStatus, bool bFlag1, object parameter, bool bFlag2,
        ili11llIlill.I1iIil1Il1II eSection, cEnumsAll.aax eSource)
    {
        eScreen = eAppScreen;
        eSettingSection = eSection;
    }
}
