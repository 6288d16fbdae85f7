/*
 * Checks SettingManager against a fresh settings database that TestEnv makes before each test. It
 * covers the tables made on first start, and saving and loading the general, web assistant and ads
 * filter settings. It also covers custom rules listed newest first, the seeded language list, and
 * DatabaseVersionLoader reading the version from a rules database. Count opens its own SQLite
 * connection to the settings file, so the row counts don't depend on SettingManager's read paths.
 * The registry is cleared after each test.
 */
using System.Data.SQLite;
using System.IO;
using System.Linq;
using PrivoVex.Settings;
using weltelix;
using Xunit;

public class SettingsStoreTests : System.IDisposable
{
    public SettingsStoreTests()
    {
        // Each test starts from a fresh settings file, so row counts and seeded languages don't
        // carry over from other tests.
        TestEnv.FreshSettings();
    }

    public void Dispose()
    {
        TestEnv.ClearRegistry();
    }

    private static long Count(string sql)
    {
        using (var connection = new SQLiteConnection("Data Source=" + TestEnv.SettingsFile))
        {
            connection.Open();
            // SQLite returns count(*) as a 64-bit integer, hence the cast to long.
            return (long)new SQLiteCommand(sql, connection).ExecuteScalar();
        }
    }

    [Fact]
    public void FirstStartMakesTheTablesAndTheNextKeepsThem()
    {
        var manager = new SettingManager();
        Assert.True(File.Exists(TestEnv.SettingsFile));
        // All five tables must exist right after the first SettingManager is built.
        Assert.Equal(5, Count("select count(*) from sqlite_master where type = 'table' and name in ('GeneralSetting','WebAssistant','CustomRules','AdsFilter','GeoFilter')"));
        Assert.True(manager.InsertCustomRule("example.com##.banner"));

        var again = new SettingManager();
        // Building a second manager on the same file must not recreate or empty the tables: the
        // rule stored by the first manager is still there.
        Assert.Equal(1, Count("select count(*) from CustomRules"));
        // The languages are seeded on the first start only.
        Assert.Equal(7, again.LoadGeoFilterList().Count);
    }

    [Fact]
    public void GeneralSettingsAreSavedAndLoadedBack()
    {
        var manager = new SettingManager();
        var settings = new GeneralSettingGeneric();
        settings.SetRunAtStartup(false);
        settings.SetCloseOnExist(true);
        settings.SetLanguageId(54);
        settings.SetLanguageCode("de");
        settings.SetCollectTelemetric(true);
        settings.SetBlockCryptoMining(true);
        settings.SetShowNotifications(false);
        settings.SetAllowLogs(true);
        settings.SetSkipUAC(true);
        manager.SaveGeneralSettings(settings);
        // Saving again keeps a single row.
        manager.SaveGeneralSettings(settings);

        var loaded = manager.LoadGeneralSettings();
        // Two saves still leave one row in GeneralSetting, and every value set above reads back
        // unchanged, including language id 54 and code de.
        Assert.Equal(1, Count("select count(*) from GeneralSetting"));
        Assert.False(loaded.GetRunAtStartup());
        Assert.True(loaded.GetCloseOnExist());
        Assert.Equal(54, loaded.GetLanguageId());
        Assert.Equal("de", loaded.GetLanguageCode());
        Assert.True(loaded.GetCollectTelemetric());
        Assert.True(loaded.GetBlockCryptoMining());
        Assert.False(loaded.GetShowNotifications());
        Assert.True(loaded.GetAllowLogs());
        Assert.True(loaded.GetSkipUAC());
    }

    [Fact]
    public void WebAssistantAndAdsFilterAreSavedAndLoadedBack()
    {
        var manager = new SettingManager();
        // Before any save, ShowStats loads as false.
        Assert.False(manager.LoadWebAssistantSettings().ShowStats);

        manager.SaveWebAssistantSettings(new cWebAssistant { EnableWebAssistant = true, Openonhover = false, ReloadPageAuto = true, ShowStats = true });
        manager.SaveAdsFilterSettings(new cAdsFilter { nHttpsTrafic = true, nSearchAds = false, nSocialMedia = true, nYoutubeAds = true });

        var web = manager.LoadWebAssistantSettings();
        Assert.True(web.EnableWebAssistant);
        Assert.False(web.Openonhover);
        Assert.True(web.ReloadPageAuto);
        Assert.True(web.ShowStats);
        var ads = manager.LoadAdsFilterSettings();
        Assert.True(ads.nHttpsTrafic);
        Assert.False(ads.nSearchAds);
        Assert.True(ads.nSocialMedia);
        Assert.True(ads.nYoutubeAds);
    }

    [Fact]
    public void CustomRulesAreInsertedUpdatedDeletedAndLoadedNewestFirst()
    {
        var manager = new SettingManager();
        Assert.True(manager.InsertRuleDetails(new FilterRule { sRuleName = "a.com##.ad", IsEnable = true }, ""));
        // A name with a single quote must go through insert, update and delete like any other
        // name.
        Assert.True(manager.InsertRuleDetails(new FilterRule { sRuleName = "o'brien.com##.ad", IsEnable = false }, ""));
        Assert.True(manager.InsertRuleDetails(new FilterRule { sRuleName = "c.com##.ad", IsEnable = true }, ""));

        // The update re-inserts the rule, which then comes first.
        Assert.True(manager.UpdateRuleDetails(new FilterRule { sRuleName = "o'brien.com##.ad", IsEnable = true }));
        var rules = manager.LoadCustomRules();
        // After three inserts (a, o'brien, c), the update puts o'brien first and the rest follow
        // newest first; its IsEnable now reads true.
        Assert.Equal(new[] { "o'brien.com##.ad", "c.com##.ad", "a.com##.ad" }, rules.Select(r => r.sRuleName).ToArray());
        Assert.True(rules[0].IsEnable);

        Assert.True(manager.DeleteRuleDetails("c.com##.ad"));
        Assert.True(manager.DeleteCustomRule("o'brien.com##.ad"));
        // DeleteRuleDetails and DeleteCustomRule both remove a rule by name, which leaves only
        // a.com.
        Assert.Equal("a.com##.ad", Assert.Single(manager.LoadCustomRules()).sRuleName);

        // A name already stored is refused.
        Assert.False(manager.InsertCustomRule("a.com##.ad"));
        Assert.True(manager.InsertCustomRule("D.com##.ad"));
        // The refused duplicate added no row, so there are 2 rows: a.com and D.com.
        Assert.Equal(2, Count("select count(*) from CustomRules"));
        // A rule added by name is listed, enabled and with its case kept, beside the others.
        rules = manager.LoadCustomRules();
        Assert.Equal(new[] { "D.com##.ad", "a.com##.ad" }, rules.Select(r => r.sRuleName).ToArray());
        Assert.True(rules[0].IsEnable);
    }

    [Fact]
    public void RuleWithCapitalsIsUpdatedAndDeletedByTheNameAsTyped()
    {
        var manager = new SettingManager();
        Assert.True(manager.InsertRuleDetails(new FilterRule { sRuleName = "Delta.ORG##.Box", IsEnable = true }, ""));
        Assert.True(manager.UpdateRuleDetails(new FilterRule { sRuleName = "Delta.ORG##.Box", IsEnable = false }));
        var rule = Assert.Single(manager.LoadCustomRules());
        // After the update, the stored name reads back in lower case. Update and delete still find
        // it by the capitalised name as typed.
        Assert.Equal("delta.org##.box", rule.sRuleName);
        Assert.False(rule.IsEnable);

        Assert.True(manager.DeleteRuleDetails("Delta.ORG##.Box"));
        Assert.Empty(manager.LoadCustomRules());
    }

    [Fact]
    public void LanguagesAreSeededWithTheRegistryLanguageSelectedAndSwitchedOneByOne()
    {
        // This is set before the first SettingManager, which seeds the languages, is built.
        TestEnv.SetRegistry("langcode", "de");
        var manager = new SettingManager();

        var languages = manager.LoadGeoFilterList();
        Assert.Equal(new[] { "Auto", "en", "de", "jp", "fr", "ru", "es" }, languages.Select(l => l.sLangCode).ToArray());
        // Of the seven seeded languages, Auto, en and the registry's de start selected.
        Assert.Equal(new[] { "Auto", "en", "de" }, languages.Where(l => l.IsSelected).Select(l => l.sLangCode).ToArray());
        Assert.Equal(28, languages.Single(l => l.sLangCode == "fr").LangID);

        // Each UpdateGeoFilter call changes only the language it names: fr becomes selected, en is
        // cleared, and the list still has seven entries.
        Assert.True(manager.UpdateGeoFilter(new LanguageItem { sLangCode = "fr", IsSelected = true }));
        Assert.True(manager.UpdateGeoFilter(new LanguageItem { sLangCode = "en", IsSelected = false }));
        languages = manager.LoadGeoFilterList();
        Assert.Equal(new[] { "Auto", "de", "fr" }, languages.Where(l => l.IsSelected).Select(l => l.sLangCode).ToArray());
        Assert.Equal(7, languages.Count);
    }

    [Fact]
    public void DatabaseVersionIsReadFromTheRulesDatabase()
    {
        string path = Path.Combine(TestEnv.AppData, "CompleteDatabase.db");
        File.Delete(path);
        // With no rules database the version is 0, and the attempt doesn't create the file.
        Assert.Equal(0, new DatabaseVersionLoader().GetDatabaseVersion());
        Assert.False(File.Exists(path));

        using (var connection = new SQLiteConnection("Data Source=" + path))
        {
            connection.Open();
            // A one-column version table holding 412 is enough for the loader to read that number.
            new SQLiteCommand("create table version (d integer); insert into version values (412);", connection).ExecuteNonQuery();
        }
        try
        {
            Assert.Equal(412, new DatabaseVersionLoader().GetDatabaseVersion());
        }
        finally
        {
            // The file is removed even on failure, so other tests find no rules database.
            File.Delete(path);
        }
    }
}
