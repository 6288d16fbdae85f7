/*
 * Pins down how HtmlParser walks markup: repeated FindElement calls return matching elements in
 * document order, tag names match without regard to case and "*" matches any, attribute keys
 * ignore case, and comments and script bodies are skipped.
 */
using System.Collections.Generic;
using Xunit;

public class HtmlParserTests
{
    /// <summary>
    /// Drains the parser for one tag and checks that the final, failing call leaves the out element
    /// null, so every test enforces that contract.
    /// </summary>
    private static List<HtmlElement> FindAll(string html, string tag)
    {
        var parser = new HtmlParser(html);
        var found = new List<HtmlElement>();
        HtmlElement element;
        while (parser.FindElement(tag, out element))
            found.Add(element);
        Assert.Null(element);
        return found;
    }

    [Fact]
    public void ElementsAreFoundByTagOneAfterAnother()
    {
        const string html = "<html><body><A href='/one'>1</A><p>x</p><a href=\"/two\" class=ad>2</a></body></html>";
        var links = FindAll(html, "a");
        Assert.Equal(2, links.Count);
        Assert.Equal("A", links[0].GetName());
        Assert.Equal("/one", links[0].GetAttributes()["HREF"]);
        Assert.Equal("/two", links[1].GetAttributes()["href"]);
        Assert.Equal("ad", links[1].GetAttributes()["class"]);

        Assert.Equal(new[] { "html", "body", "A", "p", "a" }, FindAll(html, "*").ConvertAll(e => e.GetName()));
    }

    [Fact]
    public void AttributesKeepTheLastOfARepeatedName()
    {
        // A later SRC/src replaces the earlier value, a bare attribute maps to an empty string,
        // and spaces around "=" are allowed.
        var img = Assert.Single(FindAll("<img alt=\"a b\" SRC=x.png src='y.png' hidden data-x = 5 />", "img"));
        Assert.Equal("a b", img.GetAttributes()["alt"]);
        Assert.Equal("y.png", img.GetAttributes()["src"]);
        Assert.Equal("", img.GetAttributes()["hidden"]);
        Assert.Equal("5", img.GetAttributes()["data-x"]);
        Assert.True(img.GetSelfClosing());
        Assert.False(Assert.Single(FindAll("<br>", "br")).GetSelfClosing());
        Assert.True(Assert.Single(FindAll("<p>a<br/>b</p>", "br")).GetSelfClosing());
    }

    [Fact]
    public void CommentsAndScriptBodiesAreSkipped()
    {
        // The script bodies hold "<a" and a near-miss "</scripts>"; only a real closing tag ends a
        // script, in any case and even with a trailing space, and a self-closed script has no body
        // to skip.
        const string html = "<!-- <a href='c'> --><script>if (a<b) document.write('<a href=s>');</script ><a href=real>"
            + "<script src=x /><a href=after><SCRIPT>'</scripts><a href=in>'</SCRIPT><a href=last>";
        var links = FindAll(html, "a");
        Assert.Equal(new[] { "real", "after", "last" }, links.ConvertAll(e => e.GetAttributes()["href"]));
    }

    [Fact]
    public void DoctypeNoMatchAndEmptyTagGiveWhatTheyShould()
    {
        // The doctype is found as "!doctype", and its words, quoted ones included, become
        // attribute keys.
        var doctype = Assert.Single(FindAll("<!DOCTYPE html PUBLIC \"-//W3C//DTD\"><html>", "!doctype"));
        Assert.True(doctype.GetAttributes().ContainsKey("html"));
        Assert.True(doctype.GetAttributes().ContainsKey("-//W3C//DTD"));

        Assert.Empty(FindAll("<p>text</p>", "div"));
        HtmlElement element;
        Assert.False(new HtmlParser("<p>").FindElement("", out element));
        Assert.False(new HtmlParser().FindElement("*", out element));
    }
}
