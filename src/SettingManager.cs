/*
 * Keeps the application's settings in a SQLite file in the application-data folder, with one table
 * for each settings group. The constructor creates the file and any missing tables, and fills the
 * GeoFilter table with default languages when it creates that table. Most later methods build
 * their own ProfileStore from the connection string held by cDa, so the constructor must have set
 * that store up first. General, web-assistant and ads-filter settings are saved by deleting every
 * row and inserting one, and loaded row by row, with the last row winning. Custom rules and
 * geo-filter languages are kept as many rows, addressed by name or code. Apart from fnEscapeSql,
 * each method catches its exceptions, logs them to AppGlobals.ElmHandler and returns a default,
 * partial or false result instead of throwing.
 */
using System;
using PrivoVex.Base;
using PrivoVex.Settings;
using System.Data;
using System.Collections.Generic;

using System.Data.SQLite;
using System.Linq;

/// <summary>
/// Setting Manager
/// </summary>
public sealed class SettingManager
{
    /// <summary>
    /// Shared store whose connection the constructor opens and closes around each table check.
    /// Other methods mostly take only its connection string, while InsertDefaultLanguages replaces
    /// its Connection.
    /// </summary>
    ProfileStore cDa = null; // For Database
    /// <summary>
    /// Used only in the constructor, to find the application-data folder that holds the database
    /// file.
    /// </summary>
    readonly AppDataLocator cCf = null; // For General Path

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <Type>Non Paramaterized Constructor
    public SettingManager()
    {
        // A failure anywhere below jumps to the catch, and the object is still returned, so later
        // calls may run against a store whose path or tables were not set up.
        try
        {
            cDa = new ProfileStore();
            cCf = new AppDataLocator();
            // The database file sits directly in the application-data folder, under the name held
            // in AppGlobals.SqliteServiceFile.
            string sP = System.IO.Path.Combine(cCf.GetAppDataPath(), AppGlobals.SqliteServiceFile);
            bool isExists = System.IO.File.Exists(sP);

            // SQLiteConnection.CreateFile makes an empty database file; it runs only when the file
            // is absent, so existing settings are kept.
            if (!isExists)
                SQLiteConnection.CreateFile(sP);
            // The path has to be set before GetConnection is used, because every step below goes
            // through that connection.
            cDa.SetDatabasePath(sP);
            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }

            // GetSchema("Tables") lists the tables already in the file; the Select filter below
            // looks for a row whose Table_Name equals the enum value's name.
            DataTable dtbTables = cDa.GetConnection().GetSchema("Tables");

            // Both the schema check and CREATE TABLE IF NOT EXISTS guard against recreating a
            // table, so running the constructor again leaves stored data alone.
            if (dtbTables.Select("Table_Name = '" + cEnums.DatabaseTable.GeneralSetting + "'").Length == 0)
            {
                cDa.ExecuteQuery("CREATE TABLE IF NOT EXISTS [" + cEnums.DatabaseTable.GeneralSetting + "] " +
                    "([AutoLaunch] bit ,[CloseOnExist] bit,[LangID] int,[LangAbv] varhcar(10) ,[CollectTelemetric] bit,[BlockCryptoMining] bit,[ShowAppNotification] bit,[AllowLogs] bit,[SkipUAC] bit );");
            }
            // The connection is closed after each table block and opened again at the start of the
            // next, so each block starts from a known state.
            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }

            #region " Web Assistant Table Block"
            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }
            dtbTables = cDa.GetConnection().GetSchema("Tables");

            if (dtbTables.Select("Table_Name = '" + cEnums.DatabaseTable.WebAssistant + "'").Length == 0)
            {
                // Web-assistant settings are four bit flags in a single row; the save and load
                // methods use these same column names.
                cDa.ExecuteQuery("CREATE TABLE IF NOT EXISTS [" + cEnums.DatabaseTable.WebAssistant + "] " +
                    "([EnableWebAssistant] bit, [Openonhover] bit,[ReloadPageAuto] bit,[ShowStats] bit) ;");
            }
            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }
            #endregion

            #region " Custom rules Table Block"
            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }
            dtbTables = cDa.GetConnection().GetSchema("Tables");

            if (dtbTables.Select("Table_Name = '" + cEnums.DatabaseTable.CustomRules + "'").Length == 0)
            {
                // RuleID autoincrements, which gives LoadCustomRules its newest-first order;
                // RuleName and IsAllowed are the only columns the rule methods write.
                cDa.ExecuteQuery("CREATE TABLE IF NOT EXISTS [" + cEnums.DatabaseTable.CustomRules + "] " +
                    "([RuleID] integer PRIMARY KEY ASC AUTOINCREMENT, [RuleName] varchar,[IsAllowed] integer) ;");
            }
            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }
            #endregion

            #region " Ads filter Table Block"
            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }
            dtbTables = cDa.GetConnection().GetSchema("Tables");

            if (dtbTables.Select("Table_Name = '" + cEnums.DatabaseTable.AdsFilter + "'").Length == 0)
            {
                // Id autoincrements, so SaveAdsFilterSettings leaves it out of its insert.
                cDa.ExecuteQuery("CREATE TABLE IF NOT EXISTS [" + cEnums.DatabaseTable.AdsFilter + "] " +
                    "([Id] integer PRIMARY KEY ASC AUTOINCREMENT, [SearchAds] bit, [YoutubeAds] bit, [FaceBookAds] bit, [SocialMedia] bit, [HttpsTrafic] bit) ;");
            }
            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }

            // GeoFilter is checked with IsTableExists rather than the schema lookup.
            // CreateGeoFilterTable runs only when the table is missing, so the default language
            // rows are inserted once, together with the new table.
            if (!cDa.IsTableExists(cEnums.DatabaseTable.GeoFilter.ToString()))
            {
                CreateGeoFilterTable();
            }
            #endregion
        }
        catch (Exception ex)
        {
            // Setup exceptions are logged here instead of reaching the caller, so the log entry is
            // the only sign that the database was not prepared.
            AppGlobals.ElmHandler.Add("cSettingManager|cSettingManager|", ex);
        }
    }

    /// <summary>
    /// Create Language Table For Firewall
    /// and fill it with the default languages
    /// </summary>
    internal void CreateGeoFilterTable()
    {
        // If the table already exists, this still reaches InsertDefaultLanguages, which adds the
        // default rows again without checking for existing ones. The constructor calls it only
        // when the table is missing.
        try
        {
            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }

            DataTable dtbTables = cDa.GetConnection().GetSchema("Tables");

            if (dtbTables.Select("Table_Name = '" + cEnums.DatabaseTable.GeoFilter + "'").Length == 0)
            {
                // LangCode and Language hold the code and display name, IsEnable marks a selected
                // language, and LangID stores the numeric id from GetAllLanguages.
                cDa.ExecuteQuery("CREATE TABLE IF NOT EXISTS [" + cEnums.DatabaseTable.GeoFilter + "] " +
                    "([Id] integer PRIMARY KEY ASC AUTOINCREMENT, [LangCode] varchar, [Language] varchar, [IsEnable] bit,[LangID] int) ;");
            }
            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }

            // Rows are inserted after this connection is closed, because InsertDefaultLanguages
            // builds and opens a fresh connection of its own.
            InsertDefaultLanguages();
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|InsertLanguage|", ex);
        }
        finally
        {
        }
    }

    /// <summary>
    /// Returns the list of supported languages
    /// </summary>
    /// <Type>Function
    /// <returns>List<LanguageItem></returns>
    public List<LanguageItem> GetAllLanguages()
    {
        // The list is rebuilt on every call, so callers may change IsSelected on the items without
        // affecting later calls.
        var cOlsLangList = new List<LanguageItem>();
        LanguageItem cLangProp = new LanguageItem();

        try
        {
            cOlsLangList = new List<LanguageItem>();
            cLangProp = new LanguageItem();

            cLangProp = new LanguageItem();
            // Auto and English start selected and the other five start cleared;
            // InsertDefaultLanguages may select one more from the registry.
            cLangProp.IsSelected = true;
            cLangProp.sLangCode = "Auto";
            cLangProp.sLanguage = "Auto";
            cLangProp.LangID = 0;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = true;
            cLangProp.sLangCode = "en";
            cLangProp.sLanguage = "English";
            cLangProp.LangID = 2;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = false;

            cLangProp.sLangCode = "de";
            cLangProp.sLanguage = "German";
            cLangProp.LangID = 6;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = false;
            cLangProp.sLangCode = "jp";
            cLangProp.sLanguage = "Japanese";
            cLangProp.LangID = 7;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = false;
            cLangProp.sLangCode = "fr";
            cLangProp.sLanguage = "French";
            cLangProp.LangID = 28;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = false;
            cLangProp.sLangCode = "ru";
            cLangProp.sLanguage = "Russian";
            cLangProp.LangID = 1;
            cOlsLangList.Add(cLangProp);

            cLangProp = new LanguageItem();
            cLangProp.IsSelected = false;
            cLangProp.sLangCode = "es";
            cLangProp.sLanguage = "Spanish";
            cLangProp.LangID = 9;
            cOlsLangList.Add(cLangProp);

            cLangProp = null;
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|LoadAllLanguages|", ex);
        }
        // Returns seven entries in this fixed order: Auto, English, German, Japanese, French,
        // Russian, Spanish. An exception partway through would return the entries added so far.
        return cOlsLangList;
    }

    /// <summary>
    /// Insert default language rows
    /// </summary>
    private void InsertDefaultLanguages()
    {
        try
        {
            // The shared store gets a new connection built from its connection string before the
            // adapter work, replacing whatever connection it held.
            cDa.Connection = new SQLiteConnection(cDa.GetConnectionString());

            if (cDa.GetConnection().State == ConnectionState.Closed)
            {
                cDa.GetConnection().Open();
            }

            // The registry value langcode, "en" by default, picks a language to enable on top of
            // the ones GetAllLanguages already marks.
            string sLang = AppGlobals.GetRegistryValue<string>("langcode", "en");

            // Filling the adapter with a SELECT on GeoFilter gives Tables[0] the table's columns,
            // so NewRow below has LangCode, Language, IsEnable and LangID to set.
            cDa.FillAdapter("Select Id, LangCode,Language,IsEnable,LangID From " + cEnums.DatabaseTable.GeoFilter);
            foreach (LanguageItem clng in GetAllLanguages())
            {
                // A match only turns a flag on. With langcode "de", Auto, English and German are
                // stored enabled; with "en", only Auto and English are; a code not in the list
                // enables nothing extra.
                if (sLang == clng.sLangCode)
                    clng.IsSelected = true;

                // Id is not set and is left to the autoincrement column.
                DataRow dRow = cDa.AdapterDataSet.Tables[0].NewRow();
                dRow["LangCode"] = clng.sLangCode;
                dRow["Language"] = clng.sLanguage;
                dRow["IsEnable"] = clng.IsSelected;
                dRow["LangID"] = clng.LangID;
                cDa.AdapterDataSet.Tables[0].Rows.Add(dRow);
                dRow = null;
            }

            // All the new rows are written through UpdateAdapter in one call after the loop.
            cDa.UpdateAdapter();

            if (cDa.GetConnection().State == ConnectionState.Open)
            {
                cDa.GetConnection().Close();
            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|insertDummyLangdata|", ex);
        }
    }

    /// <summary>
    /// Save General Settings
    /// </summary>
    /// <param name="cSettings"></param>
    internal void SaveGeneralSettings(GeneralSettingGeneric cSettings)
    {
        ProfileStore cDbHelper = null;
        try
        {
            // Saving replaces the whole table: every row is deleted, then one row is inserted, so
            // the table holds a single row as long as it is written only through here.
            DeleteAllData(cEnums.DatabaseTable.GeneralSetting);

            // A separate ProfileStore, built from the shared connection string, does the insert;
            // the shared store's own connection is not used.
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // InsertRecord takes three parallel arrays (column names, type codes and values)
            // matched by position, so all nine must stay in the same order. Booleans go in as
            // their ToString text, "True" or "False".
            cDbHelper.InsertRecord(cEnums.DatabaseTable.GeneralSetting.ToString(),
               new string[] { "AutoLaunch", "CloseOnExist", "LangID", "LangAbv",
              "CollectTelemetric", "BlockCryptoMining", "ShowAppNotification", "AllowLogs", "SkipUAC" },
                new byte[] { (byte) GetDatabaseFieldType.BitField, (byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField,
                (byte) GetDatabaseFieldType.counter,  (byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField,
                (byte) GetDatabaseFieldType.BitField,  (byte) GetDatabaseFieldType.BitField,
                 (byte) GetDatabaseFieldType.BitField},
                 new string[] { cSettings.GetRunAtStartup().ToString(), cSettings.GetCloseOnExist().ToString(),cSettings.GetLanguageId().ToString(),cSettings.GetLanguageCode(),
               cSettings.GetCollectTelemetric().ToString(),cSettings.GetBlockCryptoMining().ToString(),cSettings.GetShowNotifications().ToString()
               ,cSettings.GetAllowLogs().ToString(), cSettings.GetSkipUAC().ToString()}

            );
        }
        catch (Exception ex)
        {
            // If the insert fails after the delete has run, the table is left empty, and
            // LoadGeneralSettings then returns an object with default values.
            AppGlobals.ElmHandler.Add("cSettingManager|InsertGeneralSetting|", ex);
        }
        finally
        {
            cDbHelper = null;
        }
    }

    /// <summary>
    /// Get General Settings
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    internal GeneralSettingGeneric LoadGeneralSettings()
    {
        DataSet dtbGeneralSetting = null;

        GeneralSettingGeneric cSettings = null;

        int intDr;
        cSettings = null;
        ProfileStore cDbHelper = null;
        try
        {
            // An object with default values is made first, so a missing table or an empty result
            // still returns a non-null object.
            cSettings = new GeneralSettingGeneric();

            cDbHelper = new ProfileStore(cDa.GetConnectionString());

            bool isExists = cDbHelper.IsTableExists(cEnums.DatabaseTable.GeneralSetting.ToString());
            // The existence check comes first so that a missing table returns the default object
            // without running the SELECT.
            if (isExists)
            {
                dtbGeneralSetting = new DataSet();
                // Each row read replaces cSettings with a new object, so with several rows the
                // last one returned wins.
                dtbGeneralSetting = cDbHelper.ExecuteSelect("Select AutoLaunch,CloseOnExist,LangID,LangAbv,CollectTelemetric,BlockCryptoMining,ShowAppNotification,AllowLogs,SkipUAC from " + cEnums.DatabaseTable.GeneralSetting.ToString());

                for (intDr = 0; intDr < dtbGeneralSetting.Tables[0].Rows.Count; intDr++)
                {
                    cSettings = new GeneralSettingGeneric();
                    // Convert.ToBoolean and Convert.ToInt32 throw on a NULL column value; the
                    // catch then returns the current row's object as filled up to that point.
                    cSettings.SetRunAtStartup(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["AutoLaunch"]));
                    cSettings.SetCloseOnExist(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["CloseOnExist"]));
                    cSettings.SetLanguageId(Convert.ToInt32(dtbGeneralSetting.Tables[0].Rows[intDr]["LangID"]));
                    cSettings.SetLanguageCode(Convert.ToString(dtbGeneralSetting.Tables[0].Rows[intDr]["LangAbv"]));
                    cSettings.SetCollectTelemetric(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["CollectTelemetric"]));
                    cSettings.SetBlockCryptoMining(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["BlockCryptoMining"]));
                    cSettings.SetShowNotifications(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["ShowAppNotification"]));
                    cSettings.SetAllowLogs(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["AllowLogs"]));
                    cSettings.SetSkipUAC(Convert.ToBoolean(dtbGeneralSetting.Tables[0].Rows[intDr]["SkipUAC"]));
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|GetGeneralSetting|", ex);

        }
        finally
        {
            cDbHelper = null;

        }
        return cSettings;

    }


    #region " Web Assistant"

    /// <summary>
    /// Save Web Assistant
    /// </summary>
    /// <param name="cSettings"></param>
    internal void SaveWebAssistantSettings(cWebAssistant cSettings)
    {
        ProfileStore cDbHelper = null;
        try
        {
            // Uses the same delete-then-insert pattern as SaveGeneralSettings, which keeps a
            // one-row table.
            DeleteAllData(cEnums.DatabaseTable.WebAssistant);
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // The four names, type codes and values are matched by position, and the booleans are
            // stored as their ToString text.
            cDbHelper.InsertRecord(cEnums.DatabaseTable.WebAssistant.ToString(),
               new string[] {  "EnableWebAssistant",              "Openonhover",
                          "ReloadPageAuto",              "ShowStats" },
                new byte[] { (byte) GetDatabaseFieldType.BitField, (byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField },
                 new string[] { cSettings.EnableWebAssistant.ToString(), cSettings.Openonhover.ToString(),cSettings.ReloadPageAuto.ToString(),cSettings.ShowStats.ToString()}

            );

        }
        catch (Exception ex)
        {
            // Only the exception message is logged here, while the general-settings methods pass
            // the exception itself.
            AppGlobals.ElmHandler.Add("cSettingManager|InsertWebAssistant|", ex.Message);
        }
        finally
        {

            cDbHelper = null;
        }

    }

    /// <summary>
    /// Get Web Assistant Settings
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    internal cWebAssistant LoadWebAssistantSettings()
    {
        DataSet dtbWebSetting = null;

        cWebAssistant cSettings = null;

        int intDr;
        cSettings = null;
        ProfileStore cDbHelper = null;
        try
        {
            cSettings = new cWebAssistant();

            cDbHelper = new ProfileStore(cDa.GetConnectionString());

            bool isExists = cDbHelper.IsTableExists(cEnums.DatabaseTable.WebAssistant.ToString());
            if (isExists)
            {
                dtbWebSetting = new DataSet();
                dtbWebSetting = cDbHelper.ExecuteSelect("Select EnableWebAssistant,Openonhover,ReloadPageAuto,ShowStats from " + cEnums.DatabaseTable.WebAssistant.ToString());
                for (intDr = 0; intDr < dtbWebSetting.Tables[0].Rows.Count; intDr++)
                {
                    // Each row makes a new object, so the last row read wins; a missing table or
                    // no rows returns an object with default values.
                    cSettings = new cWebAssistant();
                    cSettings.EnableWebAssistant = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["EnableWebAssistant"]);
                    cSettings.Openonhover = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["Openonhover"]);
                    cSettings.ReloadPageAuto = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["ReloadPageAuto"]);
                    cSettings.ShowStats = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["ShowStats"]);
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|GetWebAssistant|", ex.Message);

        }
        finally
        {
            cDbHelper = null;

        }
        return cSettings;

    }

    /// <summary>
    /// Get Ads Filter Settings
    /// </summary>
    /// <Type>Function
    /// <returns>s</returns>
    internal cAdsFilter LoadAdsFilterSettings()
    {
        DataSet dtbWebSetting = null;

        cAdsFilter cSettings = null;

        int intDr;
        cSettings = null;
        ProfileStore cDbHelper = null;
        try
        {
            cSettings = new cAdsFilter();

            cDbHelper = new ProfileStore(cDa.GetConnectionString());

            bool isExists = cDbHelper.IsTableExists(cEnums.DatabaseTable.WebAssistant.ToString());
            if (isExists)
            {
                dtbWebSetting = new DataSet();
                dtbWebSetting = cDbHelper.ExecuteSelect("Select HttpsTrafic,SearchAds,SocialMedia,YoutubeAds from " + cEnums.DatabaseTable.AdsFilter.ToString());
                // One object is reused across rows, so each row overwrites the values from the
                // previous one and the last row wins.
                for (intDr = 0; intDr < dtbWebSetting.Tables[0].Rows.Count; intDr++)
                {

                    cSettings.nHttpsTrafic = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["HttpsTrafic"]);
                    cSettings.nSearchAds = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["SearchAds"]);
                    cSettings.nSocialMedia = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["SocialMedia"]);
                    cSettings.nYoutubeAds = Convert.ToBoolean(dtbWebSetting.Tables[0].Rows[intDr]["YoutubeAds"]);
                }
            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|GetAdsFilter|", ex.Message);

        }
        finally
        {
            cDbHelper = null;

        }
        return cSettings;

    }

    /// <summary>
    /// Save Ads Filter
    /// </summary>
    /// <param name="cSettings"></param>
    internal void SaveAdsFilterSettings(cAdsFilter cSettings)
    {
        ProfileStore cDbHelper = null;
        try
        {
            // Deletes every row before the insert, as the other save methods do, so the table
            // keeps one row.
            DeleteAllData(cEnums.DatabaseTable.AdsFilter);
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // Id is filled by autoincrement; the four flags are matched to their names by position
            // and stored as "True" or "False".
            cDbHelper.InsertRecord(cEnums.DatabaseTable.AdsFilter.ToString(),
               new string[] { "HttpsTrafic", "SearchAds", "SocialMedia", "YoutubeAds" },
                new byte[] { (byte) GetDatabaseFieldType.BitField, (byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField,(byte) GetDatabaseFieldType.BitField },
                 new string[] { cSettings.nHttpsTrafic.ToString(), cSettings.nSearchAds.ToString(),cSettings.nSocialMedia.ToString(),cSettings.nYoutubeAds.ToString()}

            );

        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|InsertAdsFilter|", ex.Message);
        }
        finally
        {

            cDbHelper = null;
        }

    }
    #endregion

    /// <summary>
    /// Function for Update RuleDetails
    /// </summary>
    /// <param name="crule"></param>
    /// <Type>Function
    /// <returns>bool</returns>
    public bool UpdateRuleDetails(FilterRule crule)
    {
        var isInserted = false;
        try
        {
            var objSqLiteDb = new ProfileStore(cDa.GetConnectionString());

            // The rule is replaced by a delete and then an insert, both using the lower-cased
            // name. A rule that is not yet stored is simply inserted, because a delete that
            // removes nothing still counts as success.
            bool isDeleted = DeleteRuleDetails(crule.sRuleName);

            bool isAdded = InsertRuleDetails(crule, string.Empty);
            // Each call logs and swallows its own errors; the result is true only when both worked.
            isInserted = isDeleted && isAdded;
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cScannerSettings|UpdateRuleDetails|", ex);
        }
        finally
        {
            // Clearing the parameter affects only this method's copy of the reference; the
            // caller's object is untouched.
            crule = null;
        }

        return isInserted;
    }

    /// <summary>
    /// Function to delete a rule
    /// </summary>
    /// <Type>Function
    /// <returns>Bool</returns>
    public bool DeleteRuleDetails(string sRuleName)
    {
        ProfileStore cDbHelper = null;
        bool isDeleted = false;


        try
        {
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // The name is lower-cased and its quotes doubled before it goes into the quoted
            // literal, so "Ad's List" becomes 'ad''s list'. A null name throws inside the try, and
            // the method returns false.
            cDbHelper.ExecuteQuery(string.Format("delete from {0} where RuleName = '{1}'", cEnums.DatabaseTable.CustomRules.ToString(), fnEscapeSql(sRuleName.ToLower())));
            // True means the statement ran without an exception, not that a row was removed.
            isDeleted = true;

        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cScannerSettings|DeleteRuleDetails|", ex);
        }

        return isDeleted;
    }

    /// <summary>
    /// Function to insert a rule
    /// </summary>
    /// <Type>Function
    /// <param name="cRule">Rule to insert</param>
    internal bool InsertRuleDetails(FilterRule cRule, string sCultureName)
    {
        ProfileStore cDbHelper = null;

        bool Status = false;
        try
        {
            cDbHelper = new ProfileStore(cDa.GetConnectionString());

            // The name is stored in lower case, as DeleteRuleDetails matches it.
            cDbHelper.InsertRecord(cEnums.DatabaseTable.CustomRules.ToString(),
                    new string[] { "RuleName", "IsAllowed" },
                    new byte[] { (byte) GetDatabaseFieldType.counter, (byte) GetDatabaseFieldType.BitField },
                    new string[] { cRule.sRuleName.ToLower(), System.Convert.ToString(cRule.IsEnable) });
            // True when InsertRecord did not throw. IsEnable is written as Convert.ToString of the
            // bool, "True" or "False".
            Status = true;
        }

        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cDataManager|InsertRuleDetails|", ex);
        }
        finally
        {
            cDbHelper = null;
        }

        return Status;
    }

    /// <summary>
    /// Insert a custom rule if it is not already stored
    /// </summary>
    /// <param name="sRuleName"></param>
    /// <returns>bool</returns>
    internal bool InsertCustomRule(string sRuleName)
    {
        ProfileStore cDbHelper = null;
        bool IsExists = false;


        try
        {
            cDbHelper = new ProfileStore(cDa.GetConnectionString());

            // Counts rows whose RuleName equals the name exactly, case included, after fnEscapeSql
            // has doubled its quotes.
            long lsecondCount = cDbHelper.GetRecordCount(cEnums.DatabaseTable.CustomRules.ToString(), "RuleName", "RuleName = '" + fnEscapeSql(sRuleName) + "'");

            if (lsecondCount == 0)
            {
                // The name keeps its case and the rule is stored enabled.
                cDbHelper.InsertRecord(cEnums.DatabaseTable.CustomRules.ToString(),
                   new string[] { "RuleName", "IsAllowed" },
                   new byte[] { (byte) GetDatabaseFieldType.counter, (byte) GetDatabaseFieldType.BitField },
                   new string[] { sRuleName, System.Convert.ToString(true) }

               );
                // The result is true only when a row was inserted; an existing rule and a failure
                // both give false.
                IsExists = true;

            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|InsertCustomeRule|", ex);
        }
        finally
        {
            cDbHelper = null;
        }

        return IsExists;
    }

    /// <summary>
    /// Get Custom Rules from SQlite
    /// </summary>
    /// <returns>s</returns>
    internal List<FilterRule> LoadCustomRules()
    {
        DataSet dtbScannedAppList = null;
        var cRuleList = new List<FilterRule>();
        ProfileStore cDbHelper = null;

        try
        {
            cRuleList = new List<FilterRule>();

            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            if (cDbHelper.IsTableExists(cEnums.DatabaseTable.CustomRules.ToString()))
            {

                dtbScannedAppList = new DataSet();
                // Ordering by RuleID descending returns the newest rules first.
                dtbScannedAppList = cDbHelper.ExecuteSelect("Select RuleName,IsAllowed" +
                        " from " + cEnums.DatabaseTable.CustomRules.ToString() + " order by RuleID desc");
                // A failure partway through leaves the rows already added in the returned list; a
                // missing table gives an empty list.
                for (int intDr = 0; intDr < dtbScannedAppList.Tables[0].Rows.Count; intDr++)
                {

                    cRuleList.Add(new FilterRule
                    {
                        IsEnable = Convert.ToBoolean(dtbScannedAppList.Tables[0].Rows[intDr]["IsAllowed"]),
                        sRuleName = Convert.ToString(dtbScannedAppList.Tables[0].Rows[intDr]["RuleName"])

                    });
                }

            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|GetCustomRule|", ex.Message);
        }
        finally
        {
            cDbHelper = null;
        }
        return cRuleList;

    }

    /// <summary>
    /// Function to delete a custom rule
    /// </summary>
    /// <Type>Function
    /// <returns>Bool</returns>
    public bool DeleteCustomRule(string sRuleName)
    {
        ProfileStore cDbHelper = null;
        try
        {

            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // Matches the name exactly as given, case included, whereas DeleteRuleDetails
            // lower-cases it. A rule stored with capitals by InsertCustomRule is therefore removed
            // here, but not there.
            cDbHelper.ExecuteQuery(string.Format("delete from {0} where RuleName='{1}'", cEnums.DatabaseTable.CustomRules.ToString(), fnEscapeSql(sRuleName)));

        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|DeleteCustomeRule|", ex.Message);
        }
        finally
        {
            cDbHelper = null;
        }

        // Returns true even when the delete threw and was logged.
        return true;
    }

    /// <summary>
    /// Function to delete all rows of a table
    /// </summary>
    /// <Type>Function
    /// <returns>Bool</returns>
    public bool DeleteAllData(cEnums.DatabaseTable eTable)
    {
        ProfileStore cDbHelper = null;

        try
        {
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // The table name comes from the enum's ToString and is not quoted; with no WHERE
            // clause, every row is removed.
            cDbHelper.ExecuteQuery(string.Format("delete from {0}", eTable.ToString()));

        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|DeleteAllData|", ex.Message);
        }
        finally
        {
            cDbHelper = null;
        }

        // Returns true even when the delete failed; the save methods ignore the result and go on
        // to insert.
        return true;
    }


    #region "Geo Filter"

    /// <summary>
    /// Get Language filter List
    /// </summary>
    /// <Type>Function
    /// <returns>List<LanguageItem></returns>
    internal List<LanguageItem> LoadGeoFilterList()
    {
        DataSet dtbScannedAppList = null;
        var cLangList = new List<LanguageItem>();
        ProfileStore cDbHelper = null;

        try
        {
            cLangList = new List<LanguageItem>();


            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            // A missing table returns an empty list without running the SELECT.
            if (cDbHelper.IsTableExists(cEnums.DatabaseTable.GeoFilter.ToString()))
            {

                dtbScannedAppList = new DataSet();
                // The column names differ in case from the CREATE TABLE. Reading them works
                // because DataRow lookups by column name fall back to a case-insensitive match.
                dtbScannedAppList = cDbHelper.ExecuteSelect("Select Langcode,language,isenable,LangID from " + cEnums.DatabaseTable.GeoFilter);
                for (int intDr = 0; intDr < dtbScannedAppList.Tables[0].Rows.Count; intDr++)
                {
                    LanguageItem cLang = new LanguageItem();
                    cLang.IsSelected = Convert.ToBoolean(dtbScannedAppList.Tables[0].Rows[intDr]["isenable"]);
                    cLang.sLanguage = Convert.ToString(dtbScannedAppList.Tables[0].Rows[intDr]["language"]);
                    cLang.sLangCode = Convert.ToString(dtbScannedAppList.Tables[0].Rows[intDr]["Langcode"]);
                    // LangID is read with Convert.ToInt16, so a stored value above 32767 throws
                    // OverflowException, and the catch then returns the languages read so far.
                    cLang.LangID = Convert.ToInt16(dtbScannedAppList.Tables[0].Rows[intDr]["LangID"]);
                    cLangList.Add(cLang);
                    cLang = null;

                }

            }
        }
        catch (Exception ex)
        {
            AppGlobals.ElmHandler.Add("cSettingManager|GetGeoFilterList|", ex.Message);
        }
        finally
        {
            cDbHelper = null;
        }
        return cLangList;

    }

    /// <summary>
    /// Update Geo Filter
    /// </summary>
    /// <param name="cLangProp"></param>
    /// <returns></returns>
    internal bool UpdateGeoFilter(LanguageItem cLangProp)
    {
        ProfileStore cDbHelper = null;
        var Flag = false;
        try
        {
            cDbHelper = new ProfileStore(cDa.GetConnectionString());
            bool isExists = cDbHelper.IsTableExists(cEnums.DatabaseTable.GeoFilter.ToString());
            if (isExists)
            {

                // UpsertRecord gets the field to update, isenable as "1" or "0" from
                // Convert.ToInt32 of the flag, and a WHERE clause on Langcode with its quotes
                // doubled. It also gets Langcode with the raw code as its own field set. For
                // Japanese with IsSelected true, it sends "1" and the clause Langcode = 'jp'.
                cDbHelper.UpsertRecord(cEnums.DatabaseTable.GeoFilter.ToString(),
                    new string[] { "isenable" },
                        new byte[] { (byte) GetDatabaseFieldType.BitField },
                    new string[] { Convert.ToString(Convert.ToInt32(cLangProp.IsSelected)) }, "Langcode = '" + fnEscapeSql(cLangProp.sLangCode) + "'",
                    new string[] { "Langcode" },
                            new byte[] { (byte) GetDatabaseFieldType.counter },
                    new string[] { cLangProp.sLangCode });
                // Flag is true only when the table exists and the call did not throw; a missing
                // table returns false without logging anything.
                Flag = true;
            }
        }
        catch (Exception ex)
        {
            Flag = false;
            AppGlobals.ElmHandler.Add("cScannerSettings|UpdateGeoFilter|", ex);
        }
        finally
        {

            cDbHelper = null;
        }
        return Flag;
    }



    #endregion

    /// <summary>
    /// Escape a text value for use inside a quoted SQL literal
    /// </summary>
    /// <param name="sValue"></param>
    /// <returns>s</returns>
    private static string fnEscapeSql(string sValue)
    {
        // Doubles each single quote so the value can sit inside a quoted SQL literal: "it's"
        // becomes "it''s". Null passes through as null, and no other character is changed.
        return sValue == null ? null : sValue.Replace("'", "''");
    }

}
