using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads an INI file: [section] lines and key=value lines under them. Lines starting with ';'
/// or '#' are comments.
/// </summary>
public sealed class IniParser
{
    private readonly List<string> lstSections = new List<string>();

    private readonly Dictionary<string, List<KeyValuePair<string, string>>> dicSections = new Dictionary<string, List<KeyValuePair<string, string>>>();

    public IniParser(string sPath)
    {
        List<KeyValuePair<string, string>> current = null;
        foreach (string sRaw in File.ReadAllLines(sPath))
        {
            string sLine = sRaw.Trim();
            if (sLine.Length == 0 || sLine[0] == ';' || sLine[0] == '#')
                continue;
            if (sLine[0] == '[' && sLine[sLine.Length - 1] == ']')
            {
                string sSection = sLine.Substring(1, sLine.Length - 2).Trim();
                if (!dicSections.TryGetValue(sSection, out current))
                {
                    current = new List<KeyValuePair<string, string>>();
                    dicSections.Add(sSection, current);
                    lstSections.Add(sSection);
                }
                continue;
            }
            int nEquals = sLine.IndexOf('=');
            if (current != null && nEquals > 0)
                current.Add(new KeyValuePair<string, string>(sLine.Substring(0, nEquals).Trim(), sLine.Substring(nEquals + 1).Trim()));
        }
    }

    /// <summary>
    /// The section names in file order.
    /// </summary>
    public List<string> GetSections()
    {
        return new List<string>(lstSections);
    }

    /// <summary>
    /// The key/value pairs of a section in file order, repeated keys kept.
    /// </summary>
    public List<KeyValuePair<string, string>> GetKeyValuePairs(string sSection)
    {
        List<KeyValuePair<string, string>> pairs;
        return dicSections.TryGetValue(sSection, out pairs) ? new List<KeyValuePair<string, string>>(pairs) : new List<KeyValuePair<string, string>>();
    }
}
