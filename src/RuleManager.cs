/*
 * Turns stored blocking rules into CSS text that hides page elements, and into JavaScript snippets
 * that hook page functions. Cosmetic rules are split at a delimiter from listDelimiters: the part
 * before it is a domain list checked against the page host, and the part after it is a selector.
 * Selectors are joined with commas into batches, and each batch is closed with a display:none
 * block. BuildDomainSpecificCss and GetDomainCustomCss first reduce the page URL with
 * GetRootDomain, then match it with IsDomainInList/DomainMatch or isValidDomain/DomainMatches.
 * Script rules become either a guarded call into the scriptlet library (BuildScriptletCall) or a
 * self-contained function (MakeCustomJs), whose values are escaped by JsString. The constructor
 * fills lstRules and listDelimiters, which every builder reads; if construction throws, they stay
 * null and the builders fail inside their own try blocks.
 */
using System;
using System.Linq;
using PrivoVex.Base;
using System.Text;
using PrivoVex.Settings;
using System.Text.RegularExpressions; // Required for Regex Matches
using System.Collections.Generic;

/// <summary>
/// Keeps only the search-ad selector list and the delimiter table; all rule data is read from the
/// shared AppGlobals stores on each call.
/// </summary>
public sealed class RuleManager
{
    ProfileStore objCommon = null;
    AppDataLocator helper = null;
    string strFolderPath = string.Empty;
    /// <summary>
    /// Ten lowercase selectors checked by isSerchAd. Callers lowercase a selector before comparing
    /// it, but they append the original text.
    /// </summary>
    List<string> lstRules = null;
    /// <summary>
    /// Order matters only where the first delimiter found wins (GetHidingCss, GetDomainCustomCss).
    /// "##+js" and "##^" come before "##", so "a.com##^script" is cut after "##^" and gives
    /// "script", not "^script".
    /// </summary>
    string[] listDelimiters = null;

    // Regex para capturar placeholders Ej: {n}, {key}
    private string PlaceholderRegex = @"\{[^}]*\}"; 

    public RuleManager()
    {
        try
        {
            objCommon = new ProfileStore();
            helper = new AppDataLocator();
            strFolderPath = System.IO.Path.Combine(helper.GetUserPath(), AppGlobals.sSourceFolder);

            // Initialize Rule List
            lstRules = new List<string>
            {
                ".searchrightbottomads",
                "#searchrightbottomads",
                "#commercial-unit-desktop-rhs",
                ".commercial-unit-desktop-rhs",
                ".ads-ad",
                "#ads-ad",
                ".tads",
                "#tads",
                "#tads.c",
                ".tads.c"
            };

            // Rule delimiters
            listDelimiters = new string[] { "#$?#", "#$#", "#@#", "##+js", "##^", "#?#", "##" };
        }
        catch (Exception ex)
        {
            // On failure the fields stay null, so later lookups throw and are logged by each
            // method's own catch.
            AppGlobals.Logger.WriteLog("cRuleManager|cRuleManager|", ex); 
        }
    }

    /// <summary>
    /// True only when settings exist, nSearchAds is false and symbol equals a listed selector
    /// exactly. Callers then drop that selector, so with nSearchAds false these search-ad selectors
    /// are never hidden. Null settings give false, so nothing is dropped.
    /// </summary>
    private bool isSerchAd(cAdsFilter objFilterSettings, string symbol)
    {
        bool isAd = false;
        try
        {
            if (objFilterSettings != null)
            {
                if (!objFilterSettings.nSearchAds)
                {
                    isAd = lstRules.Count(x => x == symbol) > 0;
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|isSerchAd|", ex);
        }
        return isAd;
    }

    /// <summary>
    /// Builds the site-independent stylesheet from enabled CSSELEMENT rules. Each selector is
    /// followed by ", ", and every 50th one closes its batch. For example, 120 selectors give
    /// blocks of 50, 50 and 20. A browser discards a whole CSS rule if any selector in its list is
    /// invalid, so batching limits such a loss to one block.
    /// </summary>
    public string GetHidingCss(cAdsFilter objFilterSettings) 
    {
        StringBuilder strBuilder = new StringBuilder();
        List<BlockRuleSettings> Obj_CssElementRule = null; 
        int Counter = 0;
        try
        {
            // FirstOrDefault over the dictionary's pairs yields a default pair whose Value is null
            // when the key is absent; the next check handles that. A null AppGlobals.lstRules
            // throws here and ends in the catch, which returns an empty string.
            Obj_CssElementRule = AppGlobals.lstRules.FirstOrDefault(x => x.Key == PrivoVex.Base.cEnums.eRuleType.CSSELEMENT).Value;
            if (Obj_CssElementRule == null || Obj_CssElementRule.Count == 0)
            {
                return string.Empty;
            }
            
            Obj_CssElementRule = Obj_CssElementRule.Where(x => x.GetIsEnabled()).ToList();

            foreach (var item in Obj_CssElementRule)
            {
                if (item.GetMaxPort() == 14) continue;

                string ruleLine = item.GetPattern();
                string code = null;

                // The first delimiter in array order that occurs anywhere in the rule wins, not
                // the earliest position. Everything after it, including any domain prefix's
                // selector, becomes the code.
                foreach (var del in listDelimiters)
                {
                    int idx = ruleLine.IndexOf(del);
                    if (idx != -1)
                    {
                        code = ruleLine.Substring(idx + del.Length);
                        break;
                    }
                }

                // Rules with no delimiter, or nothing after it, add nothing and do not advance
                // Counter.
                if (string.IsNullOrEmpty(code)) continue;

                // Lowercased only for the list lookup; the appended code keeps its case.
                if (isSerchAd(objFilterSettings, code.ToLower())) continue;

                Counter++;
                strBuilder.Append(code).Append(", ");

                // At 50 the trailing ", " is replaced by the declaration block, and Counter
                // restarts so the next selector opens a new batch.
                if (Counter == 50) // Batching
                {
                    if (strBuilder.Length >= 2)
                        strBuilder.Remove(strBuilder.Length - 2, 2);
                    
                    strBuilder.Append(" { display: none!important; } ");
                    Counter = 0;
                }
            }

            // Counter > 0 means an open batch is still pending. When the total is a multiple of
            // 50, Counter is 0 and the text already ends in a closed block.
            if (strBuilder.Length > 2 && Counter > 0)
            {
                if (strBuilder.Length >= 2)
                    strBuilder.Remove(strBuilder.Length - 2, 2);
                strBuilder.Append(" { display: none!important; } ");
            }

            return strBuilder.ToString();
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|LoadAllCSS|", ex);
        }
        finally
        {
            // The return value was built before finally runs, so clearing these locals does not
            // change what is returned.
            Obj_CssElementRule = null;
            strBuilder = null;
        }
        // Reached only after an exception was logged.
        return string.Empty;
    }

    /// <summary>
    /// Returns the raw CSSELEMENT patterns, enabled or not, with domain prefixes and delimiters
    /// still in them. Duplicates collapse in the set. A missing store or key gives an empty set.
    /// </summary>
    public HashSet<string> GetCssElementSelectors()
    {
        List<BlockRuleSettings> Obj_CssElementRule = null;
        try
        {
            if (AppGlobals.lstRules != null && AppGlobals.lstRules.TryGetValue(PrivoVex.Base.cEnums.eRuleType.CSSELEMENT, out Obj_CssElementRule) && Obj_CssElementRule != null)
            {
                var result = Obj_CssElementRule.Select(x => x.GetPattern());
                return new HashSet<string>(result);
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|GetDomainSpecificCSS|", ex);
        }
        return new HashSet<string>();
    } 

    /// <summary>
    /// Expands "domains##selector" rules into one ElementRule per domain. For example, "a.com,
    /// b.com##.banner" gives ("a.com", ".banner") and ("b.com", ".banner"). A null input returns
    /// null, not an empty set.
    /// </summary>
    public HashSet<ElementRule> GetWhiteListDomains(HashSet<string> lstDomainRules)
    {
        HashSet<ElementRule> returnValue = null; 
        try
        {
            // Process each HashSet
            if (lstDomainRules != null)
            {
                returnValue = new HashSet<ElementRule>(); 

                foreach (var WhiteRule in lstDomainRules.Where(rule => !string.IsNullOrWhiteSpace(rule)))
                {
                    // Normal White list is ending with '##'
                    string[] options = WhiteRule.Split(new[] { "##" }, StringSplitOptions.None);
                    // Exactly one "##" is required. "a.com#@#.x" splits into one part and is
                    // skipped, and a rule with two "##" splits into three parts and is skipped
                    // too.
                    if (options.Length == 2)
                    {
                        string[] domains = options[0].Split(',');
                        // The lambda always returns true, so All visits every domain. It serves as
                        // a loop, and each domain is trimmed before use.
                        domains.All(domain => { returnValue.Add(new ElementRule(domain.Trim(), options[1])); return true; });
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only the message is logged; returnValue may already hold the entries added before
            // the failure.
            AppGlobals.Logger.WriteLog("cRuleManager|GetWhiteListDomain|", ex.Message);
        }
        return returnValue;
    }

    /// <summary>
    /// Picks the first JSELEMENT rule containing the abort-current-script scriptlet text. It strips
    /// every "#%#" and puts AppGlobals.sStopAd in place of "StopAd". A domain prefix stays in the
    /// result: "x.com#%#//scriptlet(...)" becomes "x.com//scriptlet(...)".
    /// </summary>
    public string GetCryptoMiningScript()
    {
        List<BlockRuleSettings> objJs = null;
        try
        {
            BlockRuleSettings objRule = null;
            if (AppGlobals.lstRules != null && AppGlobals.lstRules.TryGetValue(PrivoVex.Base.cEnums.eRuleType.JSELEMENT, out objJs) && objJs != null)
            {
                objRule = objJs.FirstOrDefault(x => x.GetPattern().Contains("#%#//scriptlet('abort-current-scri"));
                if (objRule?.GetPattern() != null)
                {
                    return objRule.GetPattern().Replace("#%#", "").Replace("StopAd", AppGlobals.sStopAd);
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|sGetCryptoMining|", ex);
        }
        return string.Empty;
    }

    public string GetDomainCss(string strSenderURL)  
    {
        string returnValue = string.Empty;
        StringBuilder strBuilder = null;
        try
        {
            strBuilder = new StringBuilder();

            if (AppGlobals.settingsAppData.lstFilterRules != null &&
                AppGlobals.settingsAppData.lstFilterRules.Count() > 0)
            {
                // removing 'www'
                string domain = strSenderURL.Replace("www.", "");
                AppGlobals.settingsAppData.lstFilterRules.ForEach(rule =>
                {
                    string sRuleValue = rule.sDomain;
                    string sRuleKey = rule.sResponseString;
                    string[] options = sRuleKey.Split(',');

                    if (options.Contains(domain))
                    {
                        strBuilder.Append(sRuleValue + ", ");
                    }
                });
                
                if (strBuilder.Length >= 2)
                {
                    // Drops the trailing ", " before the declaration block is added; at least one
                    // selector was appended to get here.
                    strBuilder.Length -= 2;
                    returnValue = strBuilder?.ToString() + " { display: none!important; } ";
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|GetDomainCss|", ex);
        }
        finally
        {
            strBuilder = null; // Yeh sirf reference hataega, poori memory nahi
        }
        return returnValue;
    }

    /// <summary>
    /// Builds the per-site stylesheet from "domains&lt;delimiter&gt;selector" rules that apply to
    /// siteDomain, then appends the given ElementRule selectors. Selectors containing braces go to
    /// strBulderRegex unbatched and are placed first. The whole text then passes through
    /// FormatRules.
    /// </summary>
    public string BuildDomainSpecificCss(HashSet<string> strSiteDomains, HashSet<ElementRule> lstWhiteListwebsites, string siteDomain, cAdsFilter objFilterSettings)
    {
        StringBuilder strBuilder = new StringBuilder();
        // Holds selectors that carry their own "{ ... }" text. They are joined with ", " and are
        // never closed with a display:none block.
        StringBuilder strBulderRegex = new StringBuilder(); 

        string result = string.Empty;
        int Counter = 0;
        try
        {
            // The site is reduced to its host before matching. For example,
            // "https://www.news.example.co.uk/a" becomes "news.example.co.uk".
            siteDomain = GetRootDomain(siteDomain);
            // Returns before the ElementRule set is read, so an empty rule set yields no CSS even
            // if ElementRule entries exist.
            if (strSiteDomains == null || strSiteDomains.Count == 0)
            {
                return string.Empty;
            }

            Counter = 0;
            foreach (var code in strSiteDomains)
            {
                if (string.IsNullOrEmpty(code)) continue;
                string rule = code.Trim();

                // A rule that starts with "~" is skipped whole.
                if (rule.StartsWith("~"))
                {
                    continue;
                }

                // 🚀 UBLOCK KI TARAH SABSE PADI FILTER SIGN DHOONDO
                int bestIndex = -1;
                string bestMatch = null;
                int bestLength = 0;

                // The earliest delimiter position wins; on a tie the longer delimiter wins, so
                // array order does not matter here. For "a.com##^script", "##" and "##^" both sit
                // at index 5, and "##^" leaves the selector "script".
                foreach (string del in listDelimiters)
                {
                    // An empty delimiter would match at index 0 of every rule.
                    if (string.IsNullOrEmpty(del)) continue;
                    
                    int i = rule.IndexOf(del, StringComparison.Ordinal);
                    if (i >= 0)
                    {
                        // Agar pehla match mila YA ye match pichle se lamba hai, toh ise pakdo
                        if (bestIndex == -1 || i < bestIndex || (i == bestIndex && del.Length > bestLength))
                        {
                            bestIndex = i;
                            bestMatch = del;
                            bestLength = del.Length;
                        }
                    }
                }

                // Index 0 means the rule has no domain prefix. Such generic rules are left to
                // GetHidingCss, and rules without a delimiter are skipped.
                if (bestIndex <= 0 || string.IsNullOrEmpty(bestMatch)) continue;

                string domainsPart = rule.Substring(0, bestIndex).Trim();
                string filterSelector = rule.Length > bestIndex + bestLength 
                    ? rule.Substring(bestIndex + bestLength).Trim() 
                    : string.Empty;

                if (string.IsNullOrEmpty(filterSelector)) continue;

                // Example: "a.com,~b.a.com##.x" applies on "a.com" and "c.a.com", but not on
                // "b.a.com".
                if (!string.IsNullOrEmpty(domainsPart) && !IsDomainInList(domainsPart, siteDomain))
                {
                    continue;
                }

                string cleanSelector = filterSelector.TrimStart();
                // Scriptlets and text-matching pseudo-classes are left out of the stylesheet. Kept
                // in a batch, one of them would make the browser drop the whole rule with its
                // other selectors.
                if (cleanSelector.StartsWith("//scriptlet", StringComparison.OrdinalIgnoreCase) ||
                    cleanSelector.StartsWith("#%#", StringComparison.OrdinalIgnoreCase) ||
                    cleanSelector.Contains("abp-contains(") ||
                    cleanSelector.Contains(":contains("))
                {
                    continue;
                }

                if (isSerchAd(objFilterSettings, filterSelector.ToLowerInvariant()))
                {
                    continue;
                }

                // Any "{...}" in the selector, such as ".ad { remove: true; }", routes it to the
                // brace builder, because its declaration text must not be placed inside a comma
                // list.
                MatchCollection matches = Regex.Matches(filterSelector, PlaceholderRegex); 
                if (matches != null && matches.Count > 0)
                {
                    strBulderRegex.Append(filterSelector).Append(", ");
                }
                else
                {
                    Counter++;
                    strBuilder.Append(filterSelector).Append(", ");

                    // Same 50-selector batching as in GetHidingCss; Counter counts only plain
                    // selectors.
                    if (Counter == 50)
                    {
                        if (strBuilder.Length >= 2)
                            strBuilder.Remove(strBuilder.Length - 2, 2);
                        strBuilder.Append(" { display: none!important; } ");
                        Counter = 0;
                    }
                }
            }

            // Finalize Domain Rules first
            if (strBuilder.Length > 2 && Counter > 0)
            {
                if (strBuilder.Length >= 2)
                    strBuilder.Remove(strBuilder.Length - 2, 2);
                strBuilder.Append(" { display: none!important; } ");
            }

            // The ElementRule entries' own domains are not checked against siteDomain here, so
            // every non-empty entry passed in is hidden on this site. Batches here close at 75.
            Counter = 0;
            if (lstWhiteListwebsites != null)
            {
                foreach (var code in lstWhiteListwebsites.Where(x => x != null))
                {
                    if (string.IsNullOrEmpty(code.sRuleName())) continue;

                    MatchCollection matches = Regex.Matches(code.sRuleName(), PlaceholderRegex);
                    if (matches != null && matches.Count > 0)
                    {
                        strBulderRegex.Append(code.sRuleName()).Append(", ");
                    }
                    else
                    {
                        Counter++;
                        strBuilder.Append(code.sRuleName()).Append(", ");

                        if (Counter == 75) // Whitelist batch is 75
                        {
                            if (strBuilder.Length >= 2)
                                strBuilder.Remove(strBuilder.Length - 2, 2);
                            strBuilder.Append(" { display: none!important; } ");
                            Counter = 0;
                        }
                    }
                }

                // Closes the last open batch of ElementRule selectors when Counter shows one is
                // pending.
                if (strBuilder.Length > 2 && Counter > 0)
                {
                    if (strBuilder.Length >= 2)
                        strBuilder.Remove(strBuilder.Length - 2, 2);
                    strBuilder.Append(" { display: none!important; } ");
                }
            }

            // Removes the final ", " so the brace text ends with its own "}".
            if (strBulderRegex.Length > 2)
            {
                strBulderRegex.Length -= 2; 
            }
            
            // Output needs at least one plain selector. If only brace selectors were found, result
            // stays empty and they are dropped.
            if (strBuilder.Length > 2)
            {
                if (strBulderRegex.Length <= 2)
                    result = strBuilder.ToString();
                else
                    result = strBulderRegex.ToString() + " " + strBuilder.ToString();
                // Example: brace text ".ad { remove: true; }, .b { color: red; }" becomes ".ad {
                // display: none !important; }  .b { color: red; }" after FormatRules turns "},"
                // into "} " and rewrites the remove block.
                result = FormatRules(siteDomain, result); 
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|GetDomainSpecificCSSString|", ex);
        }
        return result;
    }

    /// <summary>
    /// Calls the scriptlet named by the first quoted string, passing the others as single-quoted
    /// arguments. For example, "//scriptlet('set-constant', 'a.b', 'true')" becomes a guarded call
    /// to Scriptlets['set-constant']('a.b', 'true') after the library text. With no quoted string
    /// only the library text is returned. There is no try block, so a null strRule throws to the
    /// caller.
    /// </summary>
    public string BuildScriptletCall(string strRule)
    {
        string returnValue = AppGlobals.sScriptletLibrary + "\n\n/* Generated Rule Execution */\n";
        // The backreference makes each string end at the same kind of quote it began with, and the
        // lazy group stops at the first one. "'a\"b'" therefore yields a"b.
        MatchCollection matches = Regex.Matches(strRule, "(['\"])(.*?)\\1");
        if (matches.Count > 0)
        {
            // The name and the arguments get backslashes and single quotes escaped.
            string scriptletName = matches[0].Groups[2].Value.Replace("\\", "\\\\").Replace("'", "\\'");
            List<string> lstArgs = new List<string>();
            for (int i = 1; i < matches.Count; i++)
            {
                string arg = matches[i].Groups[2].Value.Replace("\\", "\\\\").Replace("'", "\\'");
                lstArgs.Add("'" + arg + "'");
            }
            string args = string.Join(", ", lstArgs.ToArray());
            // The existence check makes an unknown name do nothing, and the catch sends runtime
            // errors to the console instead of stopping the page script.
            returnValue = returnValue + "try { if(Scriptlets['" + scriptletName + "']) Scriptlets['" + scriptletName + "'](" + args + "); } catch(e) { console.error(e); }";
        }
        return returnValue;
    }

    /// <summary>
    /// Escapes a value for a single-quoted JavaScript literal inside an inline script. "&lt;" and
    /// "&gt;" become \x3c and \x3e, so a "&lt;/script&gt;" in the value cannot end the tag. U+2028
    /// and U+2029 are escaped because older JavaScript treats them as line ends inside strings.
    /// Example: "a'b&lt;" becomes a\'b\x3c. Null or empty gives "".
    /// </summary>
    private static string JsString(string value)
    {
        if (string.IsNullOrEmpty(value)) return string.Empty;
        StringBuilder sb = new StringBuilder(value.Length + 8);
        foreach (char c in value)
        {
            switch (c)
            {
                case '\\': sb.Append("\\\\"); break;
                case '\'': sb.Append("\\'"); break;
                case '"': sb.Append("\\\""); break;
                case '<': sb.Append("\\x3c"); break;
                case '>': sb.Append("\\x3e"); break;
                default:
                    if (c < 0x20 || c == '\u2028' || c == '\u2029')
                        sb.AppendFormat("\\u{0:x4}", (int)c);
                    else
                        sb.Append(c);
                    break;
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// Turns a scriptlet rule into a standalone function. Only single-quoted strings count, and the
    /// first names the scriptlet. Four or more strings serve only adjust-setTimeout; with any other
    /// name they return "" and the branches for fewer strings are not tried. Unknown names also
    /// return "".
    /// </summary>
    public string MakeCustomJs(string strRule)
    {
        try
        {
            MatchCollection matches = Regex.Matches(strRule, @"'([^']*)'");

            // Example: "//scriptlet('adjust-setTimeout', 'ad', '5000', '0')" gives four matches:
            // the name, the code text, the old delay and the new delay.
            if (matches.Count >= 4)
            {
                string eventType = matches[0].Groups[1].Value;
                string targetMatch = matches[1].Groups[1].Value;
                string oldDelay = matches[2].Groups[1].Value;
                string newDelay = matches[3].Groups[1].Value;

                // In the script, delay == oldDelayLimit is a loose comparison, so the number 5000
                // equals the string '5000'. setTimeout converts the string new delay to a number.
                if (eventType.Equals("adjust-setTimeout"))
                {
                    return $@"(function() {{ 
                            const targetMatch = '{JsString(targetMatch)}'; 
                            const oldDelayLimit = '{JsString(oldDelay)}'; 
                            const newFastDelay = '{JsString(newDelay)}'; 
                            const nativeSetTimeout = window.setTimeout; 

                            window.setTimeout = function(callback, delay) {{ 
                                const codeString = (typeof callback === 'function') ? callback.toString() : String(callback); 

                                if (codeString.includes(targetMatch) && delay == oldDelayLimit) {{ 
                                    console.log('Adblocker: Adjusting timeout from ' + delay + ' to ' + newFastDelay); 
                                    return nativeSetTimeout.apply(this, [callback, newFastDelay]); 
                                }} 
                                return nativeSetTimeout.apply(this, arguments); 
                            }}; 
                        }})();";
                }
            }
            else if (matches.Count >= 3)
            {
                string type = matches[0].Groups[1].Value;
                string target = matches[1].Groups[1].Value; // Ya.Context.AdvManager.render
                string value = matches[2].Groups[1].Value;  // emptyObj

                // 1. SET-CONSTANT
                if (type.Equals("set-constant"))
                {
                    // Determine the Replacement Value
                    string replacementVal;
                    // The keywords become bare JavaScript literals; any other value becomes a
                    // quoted string, so "0" sets the string '0', not the number 0.
                    switch (value) {
                        case "emptyObj": replacementVal = "{}"; break;
                        case "noopFunc": replacementVal = "function(){}"; break;
                        case "false": replacementVal = "false"; break;
                        case "true": replacementVal = "true"; break;
                        case "null": replacementVal = "null"; break;
                        default: replacementVal = $"'{JsString(value)}'"; break; // Agar koi naam hai toh wo bhi pass ho
                    }

                    // For a dotted path such as "a.b.c", the script replaces falsy window.a and
                    // a.b with {} and then defines c on window.a.b. Its setter ignores writes, so
                    // the page cannot replace the value.
                    return $@"(function() {{
                            const targetPath = '{JsString(target)}';
                            const newValue = {replacementVal};

                            // Property ko overwrite karne ka universal function
                            function applyHook(obj, prop, val) {{
                                try {{
                                    Object.defineProperty(obj, prop, {{
                                        get: () => val,
                                        set: () => {{ }}, // Website ise badal nahi payegi
                                        configurable: true,
                                        enumerable: true
                                    }});
                                    console.log('Adblocker: Hooked ' + prop);
                                }} catch (e) {{
                                    console.error('Adblocker: Failed to hook ' + prop, e);
                                }}
                            }}

                            // Agar target 'Ya.Context' jaisa nested path hai
                            if (targetPath.includes('.')) {{
                                const parts = targetPath.split('.');
                                let current = window;
                                for (let i = 0; i < parts.length - 1; i++) {{
                                    if (!current[parts[i]]) current[parts[i]] = {{}};
                                    current = current[parts[i]];
                                }}
                                applyHook(current, parts[parts.length - 1], newValue);
                            }} else {{
                                applyHook(window, targetPath, newValue);
                            }}
                        }})();";
                }

                // 2. REMOVE-NODE-TEXT
                if (type.Equals("remove-node-text"))
                {
                    // Only a value that begins and ends with "/" is a regex. Trim('/') removes all
                    // outer slashes, and "/ad/i" does not end with "/", so it is matched as the
                    // literal text "/ad/i".
                    bool isRegex = value.StartsWith("/") && value.EndsWith("/");
                    string pattern = isRegex ? value.Trim('/') : value;

                    return $@"(function() {{
                            const selector = '{JsString(target)}';
                            const patternStr = '{JsString(pattern)}';
                            const useRegex = {isRegex.ToString().ToLower()};

                            const nodes = document.querySelectorAll(selector);
                            const matcher = useRegex ? new RegExp(patternStr) : null;

                            nodes.forEach(node => {{
                                const content = node.textContent;
                                // AGAR Regex hai toh .test() CHALAO, NAHI TOH .includes() CHALAO
                                const matchFound = useRegex ? matcher.test(content) : content.includes(patternStr);

                                if (matchFound) {{
                                    console.log('Adblocker: Match found, removing node.');
                                    node.remove();
                                }}
                            }});
                        }})();";
                }
                
                // 3. PREVENT-ELEMENT-SRC-LOADING 
                if (type.Equals("prevent-element-src-loading"))
                {
                    // Splits "/pattern/flags" at the last slash. "/ads\.js/i" gives the pattern
                    // "ads\.js" and the flag "i". A value without a leading slash is the whole
                    // pattern with no flags; JsString doubles the backslash so RegExp receives it
                    // intact.
                    string srcPattern = value;
                    string srcFlags = string.Empty;
                    int lastSlash = value.LastIndexOf('/');
                    if (value.StartsWith("/") && lastSlash > 0)
                    {
                        srcPattern = value.Substring(1, lastSlash - 1);
                        srcFlags = value.Substring(lastSlash + 1);
                    }
                    // Upper case matches tagName in HTML documents. Only nodes added after the
                    // observer starts are checked; elements already in the page are left alone.
                    return $@"(function() {{ const blockPattern = new RegExp('{JsString(srcPattern)}', '{JsString(srcFlags)}'); const observer = new MutationObserver((mutations) => {{ mutations.forEach((mutation) => {{ mutation.addedNodes.forEach((node) => {{ if (node.tagName === '{JsString(target.ToUpperInvariant())}' && node.src) {{ if (blockPattern.test(node.src)) {{ console.warn('Adblocker: Blocking script load from src:', node.src); node.src = ''; node.remove(); }} }} }}); }}); }}); observer.observe(document.documentElement, {{ childList: true, subtree: true }}); }})();";
                }

                // 4. ABORT-CURRENT-INLINE-SCRIPT 
                if (type.Equals("abort-current-inline-script"))
                {
                    // search1 is both the window property path that gets hooked and text the
                    // running inline script must contain, together with search2, before the read
                    // throws.
                    string search1 = target; 
                    string search2 = value; 

                    return $@"(function() {{
                            const search1 = '{JsString(search1)}';
                            const search2 = '{JsString(search2)}';

                            // Hum window object mein ek 'Getter' banate hain jo Error throw karega
                            // taaki script wahin ruk jaye (Abort ho jaye)
                            const originalCurrentScript = Object.getOwnPropertyDescriptor(Document.prototype, 'currentScript');
                            const parts = search1.split('.');
                            let owner = window;
                            for (let i = 0; i < parts.length - 1 && owner; i++) owner = owner[parts[i]];
                            if (!owner) return;
                            const prop = parts[parts.length - 1];
                            let value = owner[prop];

                            Object.defineProperty(owner, prop, {{
                                get: function() {{
                                    const script = originalCurrentScript.get.call(document);
                                    if (script && script.textContent.includes(search1) && script.textContent.includes(search2)) {{
                                        console.warn('Adblocker: Aborting inline script execution.');
                                        throw new Error('Adblocker Abort'); // Yeh script ko crash kar dega taaki wo execute na ho
                                    }}
                                    return value;
                                }},
                                set: function(v) {{ value = v; }}
                            }});
                        }})();";
                }
            }
            else if (matches.Count >= 2) 
            {
                string eventType = matches[0].Groups[1].Value;
                string target = matches[1].Groups[1].Value;
                // Strips every leading and trailing slash: "/adsbygoogle/" becomes "adsbygoogle".
                // Only abort-on-property-read uses it, and it defines the name directly on window,
                // so a dotted name becomes one property whose name contains the dot.
                // prevent-setTimeout uses the untrimmed target.
                string cleanRegex = target.Trim(new char[]{'/'});

                // 🚀 PEHLA RULE: prevent-setTimeout
                if (eventType.Equals("prevent-setTimeout"))
                {
                    // The replacement returns 0 instead of a timer id when the callback text
                    // contains the target.
                    return $@"(function() {{
                            const targetMatch = '{JsString(target)}'; 
                            const nativeSetTimeout = window.setTimeout;

                            window.setTimeout = function(callback, delay) {{
                                // Callback ko string mein convert karke check karein
                                const codeString = (typeof callback === 'function') ? callback.toString() : String(callback);

                                if (codeString.includes(targetMatch)) {{
                                    console.warn('Adblocker: Prevented setTimeout for match: ' + targetMatch);
                                    return 0; // Timer ko block kar diya
                                }}

                                // Normal timers ko chalne do
                                return nativeSetTimeout.apply(this, arguments);
                            }};
                        }})();";
                }

                // 🚀 DUSRA RULE: abort-on-property-read
                if (eventType.Equals("abort-on-property-read"))
                {
                    // JSON mein hume variable kho jayega, isliye hum property read karte hi crash karenge
                    return $"(function() {{ Object.defineProperty(window, '{JsString(cleanRegex)}', {{ get: function() {{ console.log('Adblocker: Aborting read on {JsString(cleanRegex)}'); throw new Error('Abort execution'); }}, set: function(val) {{}} }}); }})();";
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|sMakeCustomJs|", ex);
        }
        // Reached for unknown names, too few quoted strings, or after a logged exception.
        return string.Empty;
    }

    /// <summary>
    /// Empty domains match every site. A list of only "~" entries matches every site they do not
    /// exclude. Otherwise a positive entry must match, and a matching "~" entry always excludes.
    /// </summary>
    public bool IsDomainInList(string domains, string siteDomain)
    {
        bool returnValue ;
        if (string.IsNullOrEmpty(domains))
        {
            returnValue = true;
        }
        else
        {
            // A null siteDomain throws here; BuildDomainSpecificCss passes GetRootDomain output,
            // which is never null.
            siteDomain = siteDomain.Trim().ToLowerInvariant();

            var list = domains.Split(',');

            // Seeds the result for lists of only exclusions. "~a.com,~b.com" gives true on "c.com"
            // and false on "x.a.com" once the loop finds the matching exclusion.
            returnValue = list.All(e => e.Trim().Length == 0 || e.Trim()[0] == '~');
            foreach (var entry in list)
            {
                string rule = entry.Trim();
                if (rule.Length == 0)
                {
                    continue;
                }

                bool exclude = rule[0] == '~';
                if (exclude)
                {
                    if (DomainMatch(rule.Substring(1), siteDomain))
                    {
                        returnValue = false;
                        break;
                    }
                    continue;
                }

                // A positive match does not end the loop, so a later exclusion still wins.
                // "a.com,~x.a.com" on "x.a.com" ends false.
                bool match = DomainMatch(rule, siteDomain);
                if (match)
                {
                    returnValue = true;
                }
            }
        }

        return returnValue;
    }

    /// <summary>
    /// The pattern "example.*" matches "example." followed by any TLD, and its subdomains.
    /// "*.example.com" matches subdomains only. A bare pattern matches the domain itself and all
    /// of its subdomains.
    /// </summary>
    private bool DomainMatch(string pattern, string siteDomain)
    {
        // A lone "~" leaves an empty pattern, which matches nothing.
        if (string.IsNullOrEmpty(pattern))
        {
            return false;
        }
            
        pattern = pattern.Trim().ToLowerInvariant();

        // "example.*" matches "example.co.uk" by prefix and "news.example.com" by the inner
        // ".example.", but not "myexample.com".
        if (pattern.EndsWith(".*", StringComparison.Ordinal))
        {
            string baseDomain = pattern.Substring(0, pattern.Length - 2);
            return siteDomain.StartsWith(baseDomain + ".", StringComparison.OrdinalIgnoreCase) || siteDomain.Contains("." + baseDomain + ".");
        }

        if (pattern.StartsWith("*.", StringComparison.Ordinal))
        {
            string baseDomain = pattern.Substring(2);
            return siteDomain.EndsWith("." + baseDomain, StringComparison.OrdinalIgnoreCase);
        }

        if (string.Equals(siteDomain, pattern, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
            
        // The leading dot keeps "ample.com" from matching "example.com" while still matching
        // "x.example.com".
        return siteDomain.EndsWith("." + pattern, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Matches each user filter rule's full text in sRuleName against the page host and gives every
    /// matching rule its own display:none block, without batching.
    /// </summary>
    public string GetDomainCustomCss(string strSenderURL)
    {
        StringBuilder strBuilder = null;
        string result = string.Empty;
        try
        {
            strSenderURL = GetRootDomain(strSenderURL);
            strBuilder = new StringBuilder();
           
            if (AppGlobals.settingsAppData.lstFilterRules != null &&
                AppGlobals.settingsAppData.lstFilterRules.Count > 0)
            {
                foreach (FilterRule rule in AppGlobals.settingsAppData.lstFilterRules)
                {
                    int separatorIndex = 0;
                    int matchEnd = 0;
                    // All serves as a loop that stops at the first delimiter, in array order,
                    // found past index 0. Rules with no domain prefix or no delimiter leave
                    // matchEnd at 0 and are skipped.
                    listDelimiters.All(s =>
                    {
                        separatorIndex = rule.sRuleName.IndexOf(s);
                        if (separatorIndex > 0)
                        {
                            matchEnd = separatorIndex + s.Length;
                            return false;
                        }
                        return true;
                    });

                    if (matchEnd > 0)
                    {
                        string code = rule.sRuleName.Substring(matchEnd);
                        string domains = rule.sRuleName.Substring(0, separatorIndex);

                        if (isValidDomain(domains, strSenderURL))
                        {
                            // Appends "code, " and at once removes the ", ", so each rule becomes
                            // "code { display: none!important; } ".
                            strBuilder.Append(string.Format("{0}, ", code));
                            strBuilder.Remove(strBuilder.Length - 2, 2);
                            strBuilder.Append(" { display: none!important; } ");
                        }
                    }
                }

                if (strBuilder.Length > 2)
                {
                    // The selectors keep their case, pseudo-classes and attribute selectors; only
                    // "%" is escaped.
                    result = Convert.ToString(strBuilder);
                    result = result.Replace("%", @"\%");
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|GetDomainSpecificCustomCSSString|", ex);
        }
        finally
        {
            strBuilder = null; // Yeh sirf reference hataega, poori memory nahi
        }
        return result;
    }

    /// <summary>
    /// Empty domains match everything. A "~" entry that matches gives false, whatever its place;
    /// otherwise a positive entry that matches gives true. If nothing matches, the result is true
    /// only when every entry is a "~" entry.
    /// </summary>
    private bool isValidDomain(string strDomainArr, string strCurrentSender)
    {
        bool returnValue = false;
        try
        {
            if (string.IsNullOrEmpty(strDomainArr))
            {
                returnValue = true;
                return returnValue;
            }

            // A null sender throws here and the catch returns false, but an empty domain list has
            // already returned true above.
            strCurrentSender = strCurrentSender.ToLower().Trim();
            var domains = strDomainArr
                .Split(',')
                .Select(d => d.ToLower().Trim())
                .Where(d => !string.IsNullOrEmpty(d))
                .ToArray();

            // Example: "~a.com" on "b.com" stays true. "a.com,~b.com" on "b.com" starts false and
            // no entry matches, so it stays false.
            returnValue = domains.All(d => d.StartsWith("~"));
            foreach (var entry in domains)
            {
                if (entry.StartsWith("~"))
                {
                    if (DomainMatches(entry.Substring(1), strCurrentSender))
                    {
                        returnValue = false;
                        break;
                    }
                }
                else
                {
                    if (DomainMatches(entry, strCurrentSender))
                    {
                        returnValue = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.Logger.WriteLog("cRuleManager|DomainMatches|", ex);
        }
        return returnValue;
    }

    /// <summary>
    /// Both inputs arrive lowercased and trimmed from isValidDomain. "shop.*" matches "shop.de" and
    /// "m.shop.de"; "a.com" matches "a.com" and "x.a.com".
    /// </summary>
    private bool DomainMatches(string entry, string url)
    {
        bool isCatchAll = entry.EndsWith(".*");
        if (isCatchAll)
        {
            string baseDomain = entry.Substring(0, entry.Length - 2);
            return url.StartsWith(baseDomain + ".") || url.Contains("." + baseDomain + ".");
        }
        else
        {
            bool isExact = url.Equals(entry, StringComparison.OrdinalIgnoreCase);
            return isExact || url.EndsWith("." + entry, StringComparison.OrdinalIgnoreCase);
        }
    } 

    public string GetRootDomain(string Url)
    {
        string returnValue = string.Empty;
        try
        {
            if (string.IsNullOrEmpty(Url))
            {
                return string.Empty;
            }
            // removing 'www.'
            Url = Url.Replace("www.", "");
            if (!Url.Contains("://"))
            {
                Url = "http://" + Url;
            }

            Uri uri = new Uri(Url);   
            string host = uri.Host;
            string[] segments = host.Split('.');

            // The whole host is kept, since the domain matchers already cover subdomains; cutting
            // it to its last two labels would leave only the suffix of "news.example.co.uk". A
            // malformed URL gives an empty string.
            if (segments.Length > 2)
            {
                returnValue = host;
            }
            else if (segments.Length == 2)
            {
                returnValue = host;
            }
            else
            {
                returnValue = host;
            }
        }
        catch (UriFormatException)
        {
            returnValue = string.Empty;
        }
        
        return returnValue;
    }
    
    /// <summary>
    /// Rewrites the assembled stylesheet. The replacements run over all the text, both the batched
    /// blocks and the brace selectors.
    /// </summary>
    private string FormatRules(string strSiteURL, string strRule)
    {
        string strValueReturn = strRule;
        // spiegel.de has some weird rule. 
        if (DomainMatch("spiegel.de", strSiteURL))
        {
            strValueReturn = strRule.Replace("div[id^=\"sp_message_container_\"]", "");
        }
        // Turns the ":-abp-has" pseudo-class into the standard ":has".
        strValueReturn = strValueReturn.Replace(":-abp-has", ":has");
        // Separates brace selectors that were comma-joined after their own "}", so each stands as
        // its own rule.
        strValueReturn = strValueReturn.Replace("},", "} ");
        strValueReturn = strValueReturn.Replace(",  {", " {");
        strValueReturn = strValueReturn.Replace("{ remove: true; }", "{ display: none !important; }");
        // Removes ":upward(n)" with its number, so ".ad:upward(2)" becomes ".ad" and hides the
        // matched element itself.
        strValueReturn = Regex.Replace(strValueReturn, @":upward\(\d+\)", @"");
        return strValueReturn;
    }
}
