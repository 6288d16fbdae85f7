using System.Resources;

/// <summary>
/// The program's string table (Strings.resx).
/// </summary>
public static class gs
{
    private static readonly ResourceManager strings = new ResourceManager("PrivoVex.Strings", typeof(gs).Assembly);

    /// <summary>
    /// The text of a string key.
    /// </summary>
    public static string bgt(string key)
    {
        return strings.GetString(key);
    }
}
