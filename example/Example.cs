// A short use of PrivoVex.dll: the settings store, the rule engine and the HTML parser.
using System;
using PrivoVex.Settings;

public static class Example
{
    public static void Main()
    {
        // Opens the settings file in the app data folder, making it on the first run.
        var settings = new SettingManager();
        Console.WriteLine("Languages:");
        foreach (LanguageItem language in settings.GetAllLanguages())
            Console.WriteLine("  {0,-5} {1}{2}", language.sLangCode, language.sLanguage, language.IsSelected ? " (selected)" : "");

        // A custom rule of the user, handed on to the rule engine through AppGlobals.
        AppGlobals.settingsAppData.lstFilterRules.Add(new FilterRule { sRuleName = "example.com,~shop.example.org##.Sponsored-Box", IsEnable = true });
        var rules = new RuleManager();
        Console.WriteLine();
        Console.WriteLine("Hiding CSS for news.example.com:");
        Console.WriteLine("  " + rules.GetDomainCustomCss("news.example.com"));

        const string page = "<html><body><a href='/home' class=nav>Home</a><img src=\"ad.png\" alt=\"Ad\" /><a href=\"https://ads.example.net/c\">Offer</a></body></html>";
        var parser = new HtmlParser(page);
        HtmlElement element;
        Console.WriteLine();
        Console.WriteLine("Elements of the page:");
        while (parser.FindElement("*", out element))
        {
            Console.Write("  <{0}>", element.GetName());
            foreach (var attribute in element.GetAttributes())
                Console.Write(" {0}={1}", attribute.Key, attribute.Value);
            Console.WriteLine(element.GetSelfClosing() ? " (self-closing)" : "");
        }
    }
}
