using System.Collections.Generic;

public static class DictionaryExtension
{
    /// <summary>
    /// The value of the key, or the default where the key is missing.
    /// </summary>
    public static string GetValueOrDefault(this Dictionary<string, string> dictionary, string sKey, string sDefault)
    {
        string value;
        return dictionary.TryGetValue(sKey, out value) ? value : sDefault;
    }
}
