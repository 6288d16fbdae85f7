using System;
using System.Collections.Generic;
#pragma warning disable CA1307 // Specify StringComparison
#pragma warning disable CA1034 // Nested types should not be visible
#pragma warning disable CA1822 // Mark members as static
#pragma warning disable MA0074 // Avoid implicit culture-sensitive methods
#pragma warning disable CA1065 // Do not raise exceptions in unexpected locations

/// <summary>
/// A simple HTML parser
/// 
/// Features:
///     - Extraction of HTML elements and their attributes
/// Restrictions:
///     - No support for xml namespaces
/// </summary>
public sealed class HtmlParser : HtmlReaderBase
{
    public HtmlParser()
    {
    }

    public HtmlParser(string sHtmlText) : base(sHtmlText)
    {
    }

    /// <summary>
    /// Used to parse a page and extract nodes with the specified tag name
    /// </summary>
    /// <param name="sTag">the node tag name to extract, * to select any tag</param>
    /// <param name="objAttributes">The node's attributes if any</param>
    /// <returns></returns>
    public bool FindElement(string sTag, out HtmlElement objAttributes)
    {
        // Stays null unless a matching tag is found; for a match it holds that element.
        objAttributes = null;

        // An empty tag name is never matched; "*" matches any tag.
        if (String.IsNullOrEmpty(sTag)) return false;

        // move cursor pointer to the next tag
        SkipToChar('<');

        while (!isCharEOF())
        {
            // step past '<'
            Advance();
            char cCh = gCurCharCode();
            // A comment is skipped whole, so tags written inside it are not reported.
            if (cCh == '!' && GetCharOffset(1) == '-' && GetCharOffset(2) == '-')  // <!--
            {
                SkipChars("-->", false);
                Advance(3);
            }
            else if (cCh == '/') // </ slash
            {
                // Closing tags are skipped; only opening tags are matched.
                SkipToChar('>');
                Advance();
            }
            else
            {
                bool IsClosed; // set when the tag content must be skipped up to its closing tag
                bool isFound = ParseTag(sTag, ref objAttributes, out IsClosed);
                // Script bodies are skipped after the tag, so a '<' inside script code is not read
                // as a tag.
                if (IsClosed)
                    SkipScriptContent();
                if (isFound)
                    return true;
            }
            // After a tag that does not match, searching continues from the next '<'.
            SkipToChar('<');
        }
        return false;
    }

    /// <summary>
    /// Skip the content of a script element up to its closing tag
    /// </summary>
    protected void SkipScriptContent()
    {
        while (!isCharEOF())
        {
            // Jumps to the next "</script"; the 8 characters of that text are then passed.
            SkipChars("</script", true);
            Advance(8);
            // Only "</script>" or "</script" followed by whitespace ends the script, so a longer
            // name such as "</scripts" does not.
            if (gCurCharCode() == '>' || char.IsWhiteSpace(gCurCharCode()))
            {
                SkipToChar('>');
                Advance();
                return;
            }
        }
    }

    /// <summary>
    /// Get Attribute for Node
    /// </summary>
    /// <param name="sTag"></param>
    /// <param name="objAttributes"></param>
    /// <param name="bIsClosed"></param>
    protected bool ParseTag(string sTag, ref HtmlElement objAttributes, out bool bIsClosed)
    {

        bool IsElem = false;
        bIsClosed = false;
        bool bIsElem = false;

        // get tag name
        string sElemName = ReadTagName();

        if (String.Compare(sElemName, "!DOCTYPE", true) == 0)
        {
            // DOCTYPE parts are read as values, since words like "html" or a quoted public id are
            // not name=value pairs.
            bIsElem = true;
        }
        else if (String.Compare(sElemName, "script", true) == 0)
            bIsClosed = true;

        if (sTag == "*" || String.Compare(sElemName, sTag, true) == 0)
        {
            IsElem = true;
            objAttributes = new HtmlElement();
            objAttributes.SetName(sElemName);
            // Attribute names are compared ignoring case.
            objAttributes.SetAttributes(new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
        }

        // get attributes
        SkipWhiteSpace();
        while (gCurCharCode() != '>' && gCurCharCode() != HtmlReaderBase.NullChar)
        {
            if (gCurCharCode() == '/')
            {
                if (IsElem) objAttributes.SetSelfClosing(true); // Element closes here
                Advance();
                SkipWhiteSpace();
                // A self-closing script has no body, so nothing is skipped.
                bIsClosed = false;
            }
            else
            {
                //Html Element is <element [{attribute:value}*] {/ |+ >}

                //get name of html Attribute
                string sName = !bIsElem ? ReadAttributeName() : ReadAttributeValue();
                SkipWhiteSpace();
                string sValue = string.Empty;

                // get value  if any
                if (gCurCharCode() == '=')
                {
                    Advance();
                    SkipWhiteSpace();
                    sValue = ReadAttributeValue();
                    SkipWhiteSpace();
                }
                // set value  if any
                if (IsElem)
                {
                    // When an attribute appears twice, the later value is kept.
                    if (objAttributes.GetAttributes().ContainsKey(sName))
                    {
                        objAttributes.GetAttributes().Remove(sName);
                    }
                    objAttributes.GetAttributes().Add(sName, sValue);
                }
            }
        }

        // done statement <stuff attribute=value>
        Advance();
        return IsElem;
    }

    /// <summary>
    /// Get name of a HTML element
    /// which ends on a white space, / or >
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    protected string ReadTagName()
    {
        int keyStart = gCurrentIndex();
        while (!isCharEOF() && !char.IsWhiteSpace(gCurCharCode()) && gCurCharCode() != '>' && gCurCharCode() != '/')
            Advance();

        String key = GetText(keyStart, gCurrentIndex());
        return key;
    }

    /// <summary>
    /// Get name of Attribute for a HTML element
    /// which ends on a white space, > or =
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    protected string ReadAttributeName()
    {
        int keyStart = gCurrentIndex();
        while (!isCharEOF() && !char.IsWhiteSpace(gCurCharCode()) && gCurCharCode() != '>' && gCurCharCode() != '=')
            Advance();

        string key = GetText(keyStart, gCurrentIndex());
        return key;
    }

    /// <summary>
    /// Get Value for HTML Attribute for a HTML element
    /// {<element attribute=value>}
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    protected string ReadAttributeValue()
    {
        int ValStart, ValEnd;
        char currChar = gCurCharCode();
        if (currChar == '"' || currChar == '\'')
        {
            Advance();
            ValStart = gCurrentIndex();
            // A quoted value ends at its matching quote or at a line break. Example: title="a b"
            // gives a b.
            SkipToAnyChar(new char[] { currChar, '\r', '\n' });
            ValEnd = gCurrentIndex();
            if (gCurCharCode() == currChar)
                Advance();
        }
        else
        {
            ValStart = gCurrentIndex();
            // An unquoted value ends at whitespace or '>'; a '/' is kept in the value, so in <a
            // href=x/> the value is x/.
            while (!isCharEOF() && !char.IsWhiteSpace(currChar) && currChar != '>')
            {
                Advance();
                currChar = gCurCharCode();
            }
            ValEnd = gCurrentIndex();
        }
        string val = GetText(ValStart, ValEnd);
        return val;
    }

}
#pragma warning restore CA1307 // Specify StringComparison
#pragma warning restore CA1034 // Nested types should not be visible
#pragma warning restore CA1822 // Mark members as static
#pragma warning restore MA0074 // Avoid implicit culture-sensitive methods
#pragma warning restore CA1065 // Do not raise exceptions in unexpected locations
