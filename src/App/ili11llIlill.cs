/// <summary>
/// Settings navigation.
/// </summary>
public sealed class ili11llIlill
{
    /// <summary>
    /// The settings section to show.
    /// </summary>
    public enum I1iIil1Il1II
    {
        GeneralSetting,
        AllGeneralSetting
    }
}
