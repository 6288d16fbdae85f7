/*
 * Exercises ParamManager against a local web service backed by a temporary address table and
 * params folder, with the registry URLs pointed at that service. The tests cover country code and
 * phone lookup, the IP address and time stamp, merging downloaded runtime parameters into the
 * registry under their switches, and the zip code. Each test starts from a cleared registry, and
 * Dispose stops the service and clears the registry again, because that registry state is shared
 * between tests.
 */
using System;
using System.IO;
using PrivoVex.Stubs;
using Xunit;

public class ParamManagerTests : IDisposable
{
    /// <summary>
    /// Each line is address, country code, zip code; tests rewrite it to change what the service
    /// reports for 127.0.0.1.
    /// </summary>
    private readonly string table;
    /// <summary>
    /// Holds the params file named after the address with dots as underscores, 127_0_0_1.txt, which
    /// WriteParams writes.
    /// </summary>
    private readonly string paramsFolder;
    private readonly WebServices services;
    private readonly string url;
    private readonly ParamManager manager = new ParamManager();

    public ParamManagerTests()
    {
        string folder = TestEnv.NewFolder();
        table = Path.Combine(folder, "addresses.txt");
        paramsFolder = Path.Combine(folder, "params");
        Directory.CreateDirectory(paramsFolder);
        File.WriteAllText(table, "127.0.0.1 gb SW1A\n");
        url = "http://127.0.0.1:" + TestEnv.FreePort() + "/";
        services = new WebServices(url, table, paramsFolder);
        PointSettingsAtTheStandIn();
    }

    /// <summary>
    /// Clears the registry and then sets urlcc, urlip, urlparams and urlipdetail to paths on the
    /// local service; a test that runs twice calls it again so the second run starts clean.
    /// </summary>
    private void PointSettingsAtTheStandIn()
    {
        TestEnv.ClearRegistry();
        TestEnv.SetRegistry("urlcc", url + "country");
        TestEnv.SetRegistry("urlip", url + "ip");
        TestEnv.SetRegistry("urlparams", url + "params/");
        TestEnv.SetRegistry("urlipdetail", url + "ipdetail");
    }

    public void Dispose()
    {
        services.Dispose();
        TestEnv.ClearRegistry();
    }

    private static object Reg(string name) => TestEnv.GetRegistry(name);

    /// <summary>
    /// Reads under AppGlobals.InstallRegistryKeyPath instead of the default key, so tests can check
    /// values written to both stores.
    /// </summary>
    private static object Install(string name) => TestEnv.GetRegistry(name, AppGlobals.InstallRegistryKeyPath);

    private void WriteParams(string text) => File.WriteAllText(Path.Combine(paramsFolder, "127_0_0_1.txt"), text);

    [Fact]
    public void CountryCodeComesFromTheServiceWithItsPhoneNumber()
    {
        TestEnv.SetRegistry("PhNo_uk", "0800 123");
        manager.SetCountryCodeAndPhoneFromWeb();
        // The table says "gb" but the stored code is "uk", and PhNo is copied from the matching
        // PhNo_<code> value.
        Assert.Equal("uk", Reg("cd"));
        Assert.Equal("0800 123", Reg("PhNo"));
        Assert.Equal("uk", Reg("country"));
        Assert.Null(Reg("IsPhnEnb"));

        // A quoted, upper-case code such as "FR" is stored unquoted and lower-cased.
        File.WriteAllText(table, "127.0.0.1 \"FR\" 75001\n");
        manager.SetCountryCodeAndPhoneFromWeb();
        Assert.Equal("fr", Reg("cd"));
        // No number for that country: the country is cleared and phone support switched off.
        Assert.Equal("", Reg("PhNo"));
        Assert.Equal("", Reg("country"));
        Assert.Equal(0, Reg("IsPhnEnb"));
    }

    [Fact]
    public void AnUnusableCodeOrAFailedFetchFallsBackToIn()
    {
        TestEnv.SetRegistry("PhNo_in", "1800 55");
        File.WriteAllText(table, "127.0.0.1 unknown 0\n");
        manager.SetCountryCodeAndPhoneFromWeb();
        Assert.Equal("in", Reg("cd"));
        Assert.Equal("in", Reg("country"));

        TestEnv.SetRegistry("cd", "xx");
        // An empty table makes the lookup fail; even with a previous cd of "xx" the result falls
        // back to "in", with that country's phone number.
        File.WriteAllText(table, "");
        manager.SetCountryCodeAndPhoneFromWeb();
        Assert.Equal("in", Reg("cd"));
        Assert.Equal("1800 55", Reg("PhNo"));
    }

    [Fact]
    public void IpAddressAndTimeAreWrittenToBothStores()
    {
        // xip is the address with dots as underscores in both stores, and cd is filled too, so
        // SetIpAddress also sets the country code.
        manager.SetIpAddress();
        Assert.Equal("127_0_0_1", Reg("xip"));
        Assert.Equal("127_0_0_1", Install("xip"));
        Assert.NotEqual("", Reg("xdt"));
        Assert.Equal("0", Install("ftc"));
        Assert.Equal("uk", Reg("cd"));
    }

    [Fact]
    public void RuntimeParamsMergeTheSectionsAndWriteUnderTheirSwitches()
    {
        // Two sections are merged: a key repeated in the file keeps its first value (utm_medium
        // stays "med"), showpriceplan, hdinstpg and hdunistpg are stored as integers, vb is
        // written empty, and ftc becomes "1" in both stores.
        WriteParams("[campaign]\nutm_source=src1\nutm_campaign=camp1\nutm_medium=med\nutm_medium=other\nshowpriceplan=2\n"
            + "[extra]\nutm_campaign=camp1\nutm_pubid=pub\np=pix\nhdinstpg=0\nhdunistpg=1\ngclid=g1\n");
        // runcam, runsrc and runpixel switch on writing utm_campaign, utm_source and p; p and
        // utm_pubid are also written to the install key.
        TestEnv.SetRegistry("runcam", 1);
        TestEnv.SetRegistry("runsrc", 1);
        TestEnv.SetRegistry("runpixel", 1);
        manager.DownloadAllRuntimeParams2();

        Assert.Equal("camp1", Reg("utm_campaign"));
        Assert.Equal("src1", Reg("utm_source"));
        Assert.Equal("pix", Reg("p"));
        Assert.Equal("pix", Install("p"));
        Assert.Equal("med", Reg("utm_medium"));
        Assert.Equal("pub", Install("utm_pubid"));
        Assert.Equal(2, Reg("showpriceplan"));
        Assert.Equal(0, Reg("hdinstpg"));
        Assert.Equal(1, Reg("hdunistpg"));
        Assert.Equal("g1", Reg("gclid"));
        Assert.Equal("", Reg("vb"));
        Assert.Equal("1", Reg("ftc"));
        Assert.Equal("1", Install("ftc"));
        Assert.Equal("127_0_0_1", Reg("xip"));
    }

    [Fact]
    public void RuntimeParamsSkipSwitchedOffAndStopOnABadPricePlan()
    {
        WriteParams("[a]\nutm_source=src1\nutm_campaign=camp1\np=pix\nutm_medium=med\n");
        manager.DownloadAllRuntimeParams2();
        Assert.Null(Reg("utm_campaign"));
        Assert.Null(Reg("utm_source"));
        Assert.Null(Install("p"));
        Assert.Equal("med", Reg("utm_medium"));
        // With no showpriceplan in the file the value 3 is stored, and utm_medium is written
        // without any switch.
        Assert.Equal(3, Reg("showpriceplan"));
        Assert.Equal("1", Reg("ftc"));

        PointSettingsAtTheStandIn();
        TestEnv.SetRegistry("runcam", 1);
        // A non-numeric showpriceplan stops the run before any parameter is written: utm_campaign
        // and utm_medium stay unset and ftc is "0", while xip is already set and xdt left empty.
        WriteParams("[a]\nutm_campaign=camp1\nutm_medium=med\nshowpriceplan=abc\n");
        manager.DownloadAllRuntimeParams2();
        Assert.Null(Reg("utm_campaign"));
        Assert.Null(Reg("utm_medium"));
        Assert.Equal("0", Reg("ftc"));
        Assert.Equal("127_0_0_1", Reg("xip"));
        Assert.Equal("", Reg("xdt"));
    }

    [Fact]
    public void NoParameterFileReturnsEarlyAndZipCodeIsSaved()
    {
        // With no params file for this address the method returns early, leaving ftc "0" and
        // writing no utm values.
        manager.DownloadAllRuntimeParams2();
        Assert.Equal("127_0_0_1", Reg("xip"));
        Assert.Equal("", Reg("xdt"));
        Assert.Equal("0", Reg("ftc"));
        Assert.Null(Reg("utm_medium"));

        // GetZipCode returns the third column of the table and also stores it as zipcode.
        Assert.Equal("SW1A", manager.GetZipCode());
        Assert.Equal("SW1A", Reg("zipcode"));
    }
}
