/// <summary>
/// A CSS selector that a whitelist rule applies to one domain.
/// </summary>
public sealed class ElementRule
{
    private readonly string sDomain;
    private readonly string sSelector;

    public ElementRule(string domain, string selector)
    {
        sDomain = domain;
        sSelector = selector;
    }

    /// <summary>
    /// The selector.
    /// </summary>
    public string sRuleName()
    {
        return sSelector;
    }
}
