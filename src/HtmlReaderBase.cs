using System;

/// <summary>
/// A cursor over an HTML text. Moves past the end stop at the end, where the current character
/// is NullChar.
/// </summary>
public class HtmlReaderBase
{
    public const char NullChar = '\0';

    private readonly string sText;

    private int nIndex;

    public HtmlReaderBase() : this(string.Empty)
    {
    }

    public HtmlReaderBase(string sHtmlText)
    {
        sText = sHtmlText ?? string.Empty;
    }

    protected bool isCharEOF()
    {
        return nIndex >= sText.Length;
    }

    protected int gCurrentIndex()
    {
        return nIndex;
    }

    protected char gCurCharCode()
    {
        return GetCharOffset(0);
    }

    /// <summary>
    /// The character n places past the cursor, or NullChar past the end.
    /// </summary>
    protected char GetCharOffset(int n)
    {
        int i = nIndex + n;
        return i < sText.Length ? sText[i] : NullChar;
    }

    protected void Advance()
    {
        Advance(1);
    }

    protected void Advance(int n)
    {
        nIndex = Math.Min(nIndex + n, sText.Length);
    }

    /// <summary>
    /// Moves to the next c at or after the cursor, or to the end.
    /// </summary>
    protected void SkipToChar(char c)
    {
        MoveTo(sText.IndexOf(c, nIndex));
    }

    /// <summary>
    /// Moves to the start of the next occurrence of the text, or to the end.
    /// </summary>
    protected void SkipChars(string sFind, bool bIgnoreCase)
    {
        MoveTo(sText.IndexOf(sFind, nIndex, bIgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal));
    }

    /// <summary>
    /// Moves to the next of the characters, or to the end.
    /// </summary>
    protected void SkipToAnyChar(char[] chars)
    {
        MoveTo(sText.IndexOfAny(chars, nIndex));
    }

    protected void SkipWhiteSpace()
    {
        while (!isCharEOF() && char.IsWhiteSpace(gCurCharCode()))
            Advance();
    }

    protected string GetText(int nStart, int nEnd)
    {
        return sText.Substring(nStart, nEnd - nStart);
    }

    private void MoveTo(int i)
    {
        nIndex = i < 0 ? sText.Length : i;
    }
}
