using System.Collections.Generic;

/// <summary>
/// An element that HtmlParser found: its tag name, attributes and whether it closes itself.
/// </summary>
public sealed class HtmlElement
{
    private string sName;

    private Dictionary<string, string> dicAttributes;

    private bool bSelfClosing;

    public string GetName()
    {
        return sName;
    }

    public void SetName(string value)
    {
        sName = value;
    }

    public Dictionary<string, string> GetAttributes()
    {
        return dicAttributes;
    }

    public void SetAttributes(Dictionary<string, string> value)
    {
        dicAttributes = value;
    }

    public bool GetSelfClosing()
    {
        return bSelfClosing;
    }

    public void SetSelfClosing(bool value)
    {
        bSelfClosing = value;
    }
}
