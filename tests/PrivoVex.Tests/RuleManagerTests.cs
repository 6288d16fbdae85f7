/*
 * Checks how RuleManager turns block rules held in AppGlobals into page-hiding CSS and injected
 * scripts: batching of generic selectors, per-site CSS from rule strings and whitelists, user
 * custom rules, domain list matching, root-domain extraction, and building scriptlet calls and
 * custom JS. The constructor clears AppGlobals.lstRules and the user rule list before each test,
 * since both are shared static state that every test reads or writes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PrivoVex.Base;
using PrivoVex.Settings;
using Xunit;

public class RuleManagerTests
{
    /// <summary>
    /// Every batch of selectors ends with this suffix; Blocks counts it to tell how many batches a
    /// result holds.
    /// </summary>
    private const string Hide = " { display: none!important; } ";
    private readonly RuleManager manager = new RuleManager();

    public RuleManagerTests()
    {
        AppGlobals.lstRules.Clear();
        AppGlobals.settingsAppData.lstFilterRules = new List<FilterRule>();
    }

    /// <summary>
    /// Patterns look like "##.x" for a generic rule or "site##.x" for a site rule; a non-zero
    /// maxPort keeps the rule out of generic hiding CSS, as the first test shows.
    /// </summary>
    private static BlockRuleSettings Rule(string pattern, bool enabled = true, short maxPort = 0)
    {
        var rule = new BlockRuleSettings();
        rule.SetPattern(pattern);
        rule.SetIsEnabled(enabled);
        rule.SetMaxPort(maxPort);
        return rule;
    }

    private static int Blocks(string css) => Regex.Matches(css, Regex.Escape("{ display: none!important; }")).Count;

    [Fact]
    public void HidingCssBatchesActiveRulesAndLeavesOutPortAndSearchAdRules()
    {
        // No CSS rules at all gives an empty string rather than an empty block.
        Assert.Equal("", manager.GetHidingCss(new cAdsFilter()));

        // 51 enabled generic selectors, then one disabled, one with a port limit and one
        // site-specific search-ad rule.
        var rules = Enumerable.Range(0, 51).Select(i => Rule("##.s" + i)).ToList();
        rules.Add(Rule("##.off", enabled: false));
        rules.Add(Rule("##.port", maxPort: 14));
        rules.Add(Rule("example.com##.tads"));
        AppGlobals.lstRules[cEnums.eRuleType.CSSELEMENT] = rules;

        // Batches hold 50 selectors, so .s0 to .s49 fill the first block and .s50 starts a second;
        // the disabled and port rules never appear, and .tads joins only when nSearchAds is on or
        // the filter is null.
        string first = string.Join(", ", Enumerable.Range(0, 50).Select(i => ".s" + i)) + Hide;
        Assert.Equal(first + ".s50" + Hide, manager.GetHidingCss(new cAdsFilter { nSearchAds = false }));
        Assert.Equal(first + ".s50, .tads" + Hide, manager.GetHidingCss(new cAdsFilter { nSearchAds = true }));
        Assert.Equal(first + ".s50, .tads" + Hide, manager.GetHidingCss(null));

        // Exactly 50 selectors close one block and leave no empty one behind.
        AppGlobals.lstRules[cEnums.eRuleType.CSSELEMENT] = rules.Take(50).ToList();
        Assert.Equal(first, manager.GetHidingCss(null));
    }

    [Fact]
    public void DomainSpecificCssKeepsTheSiteRulesAndFormatsThem()
    {
        // For news.example.com only rules of example.com, example.* and news.example.com itself
        // survive; other.com, generic, "~"-excluded, shop subdomain, scriptlet, :contains and #?#
        // rules are dropped.
        var site = new HashSet<string>
        {
            "example.com##.banner",
            "example.com##.top:-abp-has(.ad)",
            "other.com##.x",
            "##.generic",
            "~example.com##.y",
            "example.com##//scriptlet('x')",
            "example.com##div:contains(Ad)",
            "example.com#?#div:-abp-contains(Ad)",
            "example.com##.wrap { remove: true; }",
            "example.*##.star:upward(2)",
            "example.com##.tads",
            "news.example.com##.news",
            "shop.example.com##.shop",
        };
        var white = new HashSet<ElementRule> { new ElementRule("example.com", ".w1"), null };

        // A remove rule comes first as its own block with "display: none !important;", -abp-has
        // becomes :has, :upward(2) is cut off, .tads is left out because nSearchAds is off, and
        // the whitelist selector gets its own block while the null entry is skipped.
        Assert.Equal(".wrap { display: none !important; } .banner, .top:has(.ad), .star, .news" + Hide + ".w1" + Hide,
            manager.BuildDomainSpecificCss(site, white, "news.example.com", new cAdsFilter()));
        // A full URL is reduced to its host, and a co.uk rule matches only its own site.
        Assert.Equal(".uk" + Hide, manager.BuildDomainSpecificCss(new HashSet<string> { "example.co.uk##.uk", "other.co.uk##.other" }, null, "https://www.example.co.uk/a", null));
        // No site rules gives empty output even when whitelist entries exist.
        Assert.Equal("", manager.BuildDomainSpecificCss(new HashSet<string>(), white, "example.com", null));
        // A rule whose style body is anything but remove gives no output.
        Assert.Equal("", manager.BuildDomainSpecificCss(new HashSet<string> { "example.com##.a { b: c; }" }, null, "example.com", null));
        // On spiegel.de and its subdomains its message container selector is taken out.
        Assert.Equal(", .b" + Hide, manager.BuildDomainSpecificCss(new HashSet<string> { "spiegel.de##div[id^=\"sp_message_container_\"], .b" }, null, "m.spiegel.de", null));
    }

    [Fact]
    public void DomainSpecificCssBatchesWhitelistSelectorsBy75()
    {
        // 76 whitelist selectors split into a batch of 75 and a batch of 1 after the site rule's
        // block, giving three blocks.
        var white = new HashSet<ElementRule>(Enumerable.Range(0, 76).Select(i => new ElementRule("example.com", ".w" + i)));
        string css = manager.BuildDomainSpecificCss(new HashSet<string> { "example.com##.banner" }, white, "example.com", null);
        Assert.Equal(3, Blocks(css));
        Assert.StartsWith(".banner" + Hide + ".w0, ", css);
        Assert.EndsWith(".w74" + Hide + ".w75" + Hide, css);
    }

    [Fact]
    public void CustomRuleCssFollowsTheDomainsOfEachRule()
    {
        // sDomain selectors apply where the host matches sResponseString, while sRuleName is
        // parsed as a full rule with its own domains and selector.
        AppGlobals.settingsAppData.lstFilterRules = new List<FilterRule>
        {
            new FilterRule { sDomain = ".promo", sResponseString = "example.com,test.org", sRuleName = "example.com##.Ad-Box:hover" },
            new FilterRule { sDomain = ".side", sResponseString = "other.com", sRuleName = "~example.com,example.*##.blocked" },
            new FilterRule { sDomain = ".foot", sResponseString = "test.org", sRuleName = "other.com##.other" },
            new FilterRule { sDomain = ".more", sResponseString = "example.com", sRuleName = "example.*##div[title=\"50%\"]:not(.keep)" },
            new FilterRule { sDomain = ".none", sResponseString = "", sRuleName = "##.nodomain" },
            new FilterRule { sDomain = ".else", sResponseString = "", sRuleName = "~example.com,~test.org##.Elsewhere" },
        };

        Assert.Equal(".promo, .more" + Hide, manager.GetDomainCss("www.example.com"));
        // A host in no rule's list gives empty output, and an empty sResponseString never matches
        // here.
        Assert.Equal("", manager.GetDomainCss("nowhere.net"));

        // Each custom rule gets its own block; the selector's case is kept, % is escaped as \%,
        // and ~example.com drops .blocked and .Elsewhere on any example.com subdomain even though
        // example.* would match.
        Assert.Equal(@".Ad-Box:hover" + Hide + @"div[title=""50\%""]:not(.keep)" + Hide, manager.GetDomainCustomCss("shop.example.com"));
        Assert.Equal(@".Ad-Box:hover" + Hide + @"div[title=""50\%""]:not(.keep)" + Hide, manager.GetDomainCustomCss("www.news.example.com"));
        // A rule of only "~" domains applies everywhere else.
        Assert.Equal(".Elsewhere" + Hide, manager.GetDomainCustomCss("nowhere.net"));
    }

    [Fact]
    public void DomainListsMatchExactSubdomainAndWildcardEntries()
    {
        // An empty list matches every host; example.* matches any top-level domain but not a
        // longer name, *.example.com needs a subdomain, and matching ignores case and surrounding
        // spaces.
        Assert.True(manager.IsDomainInList("", "a.com"));
        Assert.True(manager.IsDomainInList("example.*", "example.org"));
        Assert.False(manager.IsDomainInList("example.*", "myexample.org"));
        Assert.True(manager.IsDomainInList("*.example.com", "a.example.com"));
        Assert.False(manager.IsDomainInList("*.example.com", "example.com"));
        Assert.True(manager.IsDomainInList("Example.com", "sub.example.com "));
        Assert.False(manager.IsDomainInList("example.com", "badexample.com"));
        // A "~" entry excludes its domain.
        Assert.False(manager.IsDomainInList("~example.com", "example.com"));
        // Entries are comma-separated and trimmed, so one excluded entry doesn't block the others.
        Assert.True(manager.IsDomainInList("~a.com, b.com", "b.com"));
    }

    [Fact]
    public void RootDomainIsTheHostWithoutWww()
    {
        Assert.Equal("news.example.co.uk", manager.GetRootDomain("news.example.co.uk"));
        Assert.Equal("example.com", manager.GetRootDomain("https://example.com/path?q=1"));
        Assert.Equal("localhost", manager.GetRootDomain("localhost"));
        Assert.Equal("awwwards.com", manager.GetRootDomain("awwwards.com"));
        Assert.Equal("example.com", manager.GetRootDomain("http://www.example.com"));
        Assert.Equal("", manager.GetRootDomain("http://exa mple.com"));
        Assert.Equal("", manager.GetRootDomain(null));
    }

    [Fact]
    public void WhiteListAndSelectorSetsComeFromTheRules()
    {
        // A rule listing two domains yields one ElementRule per domain, each keeping the selector
        // after "##"; strings without "##" or blank are skipped, and null input returns null.
        var rules = manager.GetWhiteListDomains(new HashSet<string> { "a.com, b.com##.x", "c.com##.y", "no rule", " " });
        Assert.Equal(new[] { ".x", ".x", ".y" }, rules.Select(r => r.sRuleName()).ToArray());
        Assert.Null(manager.GetWhiteListDomains(null));

        // With no CSS rules the set is empty; otherwise it holds each distinct pattern once,
        // disabled ones included.
        Assert.Empty(manager.GetCssElementSelectors());
        AppGlobals.lstRules[cEnums.eRuleType.CSSELEMENT] = new List<BlockRuleSettings> { Rule("a.com##.x"), Rule("a.com##.x"), Rule("##.y", enabled: false) };
        Assert.Equal(new[] { "a.com##.x", "##.y" }, manager.GetCssElementSelectors().ToArray());
    }

    [Fact]
    public void CryptoMiningScriptIsTheFirstAbortScriptlet()
    {
        // The result is the first abort-current-script rule among the JS rules, expected with
        // AppGlobals.sStopAd as its argument, or empty when there is none.
        Assert.Equal("", manager.GetCryptoMiningScript());
        AppGlobals.lstRules[cEnums.eRuleType.JSELEMENT] = new List<BlockRuleSettings>
        {
            Rule("#%#//scriptlet('set-constant', 'a', 'b')"),
            Rule("#%#//scriptlet('abort-current-script', 'StopAd')"),
            Rule("#%#//scriptlet('abort-current-script', 'other')"),
        };
        Assert.Equal("//scriptlet('abort-current-script', '" + AppGlobals.sStopAd + "')", manager.GetCryptoMiningScript());
    }

    [Fact]
    public void ScriptletCallFollowsTheLibrary()
    {
        // Output is the library text, then a marker comment, then one guarded call per scriptlet.
        AppGlobals.sScriptletLibrary = "var Scriptlets = {};";
        const string head = "var Scriptlets = {};\n\n/* Generated Rule Execution */\n";
        // Arguments are re-quoted in single quotes, ' becoming \' and \ becoming \\, and
        // double-quoted arguments are accepted; a call without a quoted name adds nothing after
        // the header.
        Assert.Equal(head + "try { if(Scriptlets['set-constant']) Scriptlets['set-constant']('a', 'b\\'c', 'd\\\\e'); } catch(e) { console.error(e); }",
            manager.BuildScriptletCall("//scriptlet('set-constant', 'a', \"b'c\", 'd\\e')"));
        Assert.Equal(head, manager.BuildScriptletCall("//scriptlet(nothing)"));
        // The scriptlet name gets the same escaping, and a call with no arguments passes none.
        Assert.Equal(head + "try { if(Scriptlets['it\\'s']) Scriptlets['it\\'s'](); } catch(e) { console.error(e); }",
            manager.BuildScriptletCall("//scriptlet(\"it's\")"));
    }

    [Fact]
    public void CustomJsTakesTheBranchOfItsNameAndCount()
    {
        // MakeCustomJs picks a template by scriptlet name and argument count, embedding values as
        // JS strings with < and > written as \x3c and \x3e.
        string adjust = manager.MakeCustomJs("//scriptlet('adjust-setTimeout', 'ad<x>', '5000', '1')");
        Assert.Contains("const targetMatch = 'ad\\x3cx\\x3e';", adjust);
        Assert.Contains("const oldDelayLimit = '5000';", adjust);
        Assert.Contains("const newFastDelay = '1';", adjust);

        // For set-constant, emptyObj becomes an object literal and double quotes are escaped,
        // while noopFunc uses a template keyed on targetPath.
        Assert.Contains("const newValue = {};", manager.MakeCustomJs("//scriptlet('set-constant', 'Ya.Context', 'emptyObj')"));
        Assert.Contains("const newValue = 'it\\\"s';", manager.MakeCustomJs("//scriptlet('set-constant', 'x', 'it\"s')"));
        Assert.Contains("const targetPath = 'Ya.Context';", manager.MakeCustomJs("//scriptlet('set-constant', 'Ya.Context', 'noopFunc')"));

        // A /.../ argument has its slashes dropped and sets useRegex true; a plain string leaves
        // it false.
        string regexText = manager.MakeCustomJs("//scriptlet('remove-node-text', 'script', '/ads?/')");
        Assert.Contains("const patternStr = 'ads?';", regexText);
        Assert.Contains("const useRegex = true;", regexText);
        Assert.Contains("const useRegex = false;", manager.MakeCustomJs("//scriptlet('remove-node-text', 'script', 'ads')"));

        // Regex flags are kept and the backslash is doubled inside the JS string; the tag is
        // compared in upper case.
        string src = manager.MakeCustomJs("//scriptlet('prevent-element-src-loading', 'script', '/ads\\.js/gi')");
        Assert.Contains("new RegExp('ads\\\\.js', 'gi')", src);
        Assert.Contains("node.tagName === 'SCRIPT'", src);

        string inline = manager.MakeCustomJs("//scriptlet('abort-current-inline-script', 'document.write', 'ads')");
        Assert.Contains("const search1 = 'document.write';", inline);
        Assert.Contains("const search2 = 'ads';", inline);
        // The hook is on the property that the script calls, not on document.currentScript.
        Assert.Contains("Object.defineProperty(owner, prop, {", inline);

        Assert.Contains("const targetMatch = 'adblock';", manager.MakeCustomJs("//scriptlet('prevent-setTimeout', 'adblock')"));
        // Slashes around the property name are stripped before it is hooked on window.
        Assert.Contains("Object.defineProperty(window, 'adsbygoogle'", manager.MakeCustomJs("//scriptlet('abort-on-property-read', '/adsbygoogle/')"));

        // A name that doesn't fit its count of values gives nothing.
        Assert.Equal("", manager.MakeCustomJs("//scriptlet('prevent-setTimeout', 'a', 'b', 'c')"));
        Assert.Equal("", manager.MakeCustomJs("//scriptlet('set-constant', 'a')"));
        Assert.Equal("", manager.MakeCustomJs("//scriptlet('abort-on-property-read')"));
    }
}
