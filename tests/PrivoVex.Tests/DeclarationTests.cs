/*
 * Checks plain data types without a network or database: how RegDetails derives its day counts,
 * end date and expiry from the dates and status set on it, how PlanInfo reads a JSON plan list,
 * how TypeNameBinder maps recorded type names, how MemberNameHelper names a member from a lambda,
 * and how ScanResultData is written to XML. The assembly attribute turns off parallel runs for
 * every test class in the assembly, so tests that share the registry and the settings file never
 * overlap.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using PrivoVex.Base;
using PrivoVex.Data;
using PrivoVex.Setting;
using WelteLix.InAppSDK;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RegDetailsTests
{
    [Fact]
    public void DayCountsEndDateAndExpiryFollowTheStatus()
    {
        var reg = new RegDetails();
        reg.InstalledAt(new DateTime(2026, 3, 1));
        reg.LastCheckedAt(new DateTime(2026, 3, 11));
        // Installed on 1 March and last checked on 11 March gives 11 − 1 = 10 days.
        Assert.Equal(10, reg.DaysInstalled());
        // The cached count is kept once it is non-zero.
        reg.LastCheckedAt(new DateTime(2026, 3, 20));
        Assert.Equal(10, reg.DaysInstalled());

        // A trial is neither registered nor expired, and its registered counts stay as set.
        Assert.False(reg.IsRegistered());
        Assert.False(reg.IsExpired());
        // The dates from here on are relative to today, because the registered counts asserted
        // below depend on the current date.
        reg.RegisteredAt(DateTime.Now.Date.AddDays(-5));
        reg.DaysRemaining(7);
        Assert.Equal(0, reg.DaysRegistered());
        Assert.Equal(7, reg.DaysRemaining());

        reg.RegStatus(eRegStats.Registered);
        reg.ExtraDays(365);
        reg.LastCheckedAt(DateTime.Now.Date.AddDays(5));
        Assert.True(reg.IsRegistered());
        // Registered five days before today, DaysRegistered is 5. The expected DaysRemaining of
        // 355 fits 365 extra days minus the 10 days from registration to the last check.
        // ValidUntil is the registration date plus 365, which is today plus 360.
        Assert.Equal(5, reg.DaysRegistered());
        Assert.Equal(355, reg.DaysRemaining());
        Assert.Equal(DateTime.Now.Date.AddDays(360), reg.ValidUntil());

        reg.RegStatus(eRegStats.TrialExpired);
        Assert.True(reg.IsExpired());
        // Both expired statuses count as expired, and SubscriptionExpired no longer counts as
        // registered.
        reg.RegStatus(eRegStats.SubscriptionExpired);
        Assert.True(reg.IsExpired());
        Assert.False(reg.IsRegistered());
    }
}

public class DataShapeTests
{
    [Fact]
    public void PlanInfoReadsThePlanListAndDiscountKeys()
    {
        // The plan array under "plan" fills PlanList, and Dis_25 maps to Discount25. No Dis_50 key
        // is sent, so Discount50 stays null.
        const string json = "{\"action\":1,\"currency\":\"USD\",\"plan\":[{\"planid\":7,\"planname\":\"Year\",\"tprice\":39.99,\"Dis_25\":29.99}]}";
        var serializer = new DataContractJsonSerializer(typeof(PlanInfo));
        var info = (PlanInfo)serializer.ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(json)));

        Assert.Equal("USD", info.currency);
        var plan = Assert.Single(info.PlanList);
        Assert.Equal(7, plan.planid);
        Assert.Equal(29.99m, plan.Discount25);
        Assert.Null(plan.Discount50);
        // Lists missing from the payload are not built by the constructor.
        Assert.Null(info.free_plan);
    }

    [Fact]
    public void TypeNameBinderFindsATypeRecordedUnderTheOldNamespace()
    {
        var binder = new TypeNameBinder();
        // A type name under the NoMoreAdsEngine namespace resolves to the PrivoVex.Base type with
        // the same short name, whatever the assembly string. An unknown short name gives null
        // rather than throwing.
        Assert.Equal(typeof(RegDetails), binder.BindToType("NoMoreAdsEngine, Version=1.0.0.0", "NoMoreAdsEngine.Base.RegDetails"));
        Assert.Equal(typeof(RegDetails), binder.BindToType("Other", "PrivoVex.Base.RegDetails"));
        Assert.Null(binder.BindToType("Other", "NoMoreAdsEngine.Base.Missing"));
    }

    [Fact]
    public void MemberNameHelperGivesTheLastMemberName()
    {
        var data = new cBlockData();
        Assert.Equal("nDomainName", MemberNameHelper.GetMemberName(() => data.nDomainName));
        // The lambda body must be a plain member access; an addition makes GetMemberName throw
        // InvalidCastException.
        Assert.Throws<InvalidCastException>(() => MemberNameHelper.GetMemberName(() => data.nRuleID + 1));
    }

    [Fact]
    public void ScanResultDataWritesItsBlockDataUnderTheAttributeNames()
    {
        var result = new ScanResultData { sAppName = "PrivoVex", sTotalItemFound = 2 };
        result.lstScanResult.Add(new cBlockData { nBlockURL = "http://ads.example/x.js", nDomainName = "ads.example", nRuleID = 9, sBlockCategory = "Ads" });

        var writer = new StringWriter();
        new XmlSerializer(typeof(ScanResultData)).Serialize(writer, result);
        var root = XElement.Parse(writer.ToString());

        // The XML uses the short element names declared on the types, not the member names, so
        // nRuleID must not appear under its own name. Reading the XML back restores nDomainName
        // from DN.
        Assert.Equal("ScanResult", root.Name.LocalName);
        Assert.Equal("PrivoVex", (string)root.Element("Name"));
        Assert.Equal("2", (string)root.Element("ItemFound"));
        var block = root.Elements("ScanResults").Single();
        Assert.Equal("http://ads.example/x.js", (string)block.Element("BU"));
        Assert.Equal("ads.example", (string)block.Element("DN"));
        Assert.Equal("Ads", (string)block.Element("BC"));
        Assert.Null(block.Element("nRuleID"));

        var back = (ScanResultData)new XmlSerializer(typeof(ScanResultData)).Deserialize(new StringReader(writer.ToString()));
        Assert.Equal("ads.example", back.lstScanResult.Single().nDomainName);
    }
}
