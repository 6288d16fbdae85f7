using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;

/// <summary>
/// Fetches country, public IP and campaign parameters from the web and writes them to the registry
/// through AppGlobals.SetRegistryValue and SetInstallRegistryValue.
/// </summary>
public sealed class ParamManager
{
	private WebFetcher webFetcher = new WebFetcher();

	public ParamManager()
	{
	}

	/// <summary>
	/// Resolves the country code, falling back to "in" on fetch failure or a bad code, then picks
	/// the phone number stored for that country.
	/// </summary>
	public void SetCountryCodeAndPhoneFromWeb()
	{
		try
		{
			string val = "in";
			string outString = string.Empty;
			bool flag = webFetcher.TryDownloadString(AppGlobals.GetCountryCodeUrl(), out outString);
			if (flag)
			{
				// The response may arrive as a quoted JSON string, so quotes are stripped and the
				// code lowercased.
				outString = outString.Replace("\"", "").ToLower();
				bool flag2 = outString == "gb";
				if (flag2)
				{
					outString = "uk";
				}
				// The raw code is stored first and is overwritten below only if it fails
				// validation.
				AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
				AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| country code from web {0}", new object[]
				{
					outString
				});
				// Codes longer than four characters or empty are treated as invalid and replaced
				// with the default.
				bool flag3 = outString.Length > 4 || string.IsNullOrEmpty(outString);
				if (flag3)
				{
					AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| somef thing wrong invalid country code {0}", new object[]
					{
						outString
					});
					outString = val;
					AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
				}
			}
			else
			{
				AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| unable to fetch country code from web", new object[0]);
				outString = val;
				AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
			}
			// Phone numbers are looked up per country, for example "PhNo_uk". With no number the
			// country is cleared and phone support switched off.
			string name = "PhNo_" + outString;
			string value = AppGlobals.GetRegistryValue<string>(name, "");
			AppGlobals.SetRegistryValue("PhNo", value, RegistryValueKind.String);
			bool flag4 = !string.IsNullOrEmpty(value);
			if (flag4)
			{
				AppGlobals.SetRegistryValue("country", outString, RegistryValueKind.String);
			}
			else
			{
				AppGlobals.SetRegistryValue("country", "", RegistryValueKind.String);
				AppGlobals.SetRegistryValue("IsPhnEnb", 0, RegistryValueKind.DWord);
			}
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.TextLog.Write("cParamManager|SetCountryCodeAndPhoneFromWeb|", exceptionObj);
		}
	}

	/// <summary>
	/// Stores the public IP and a UTC timestamp. The finally block writes all three values even
	/// when a fetch throws, leaving empty strings for anything not obtained.
	/// </summary>
	public void SetIpAddress()
	{
		bool flag = false;
		string value = "";
		string value2 = "";
		try
		{
			SetCountryCodeAndPhoneFromWeb();
			string id = string.Empty;
			bool flag2 = webFetcher.TryDownloadString(AppGlobals.GetIpUrl(), out id);
			if (flag2)
			{
				value = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
			}
			value2 = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.TextLog.Write("cParamManager|SetIpAddress|", exceptionObj);
		}
		finally
		{
			try
			{
				AppGlobals.SetRegistryValue("xip", value, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("xdt", value2, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("ftc", flag ? "1" : "0", RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xip", value, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xdt", value2, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("ftc", flag ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.TextLog.Write("cParamManager|SetIpAddress|unable to write ip and date", exceptionObj2);
			}
		}
	}

	/// <summary>
	/// Downloads the per-IP parameter file, merges its INI sections into one dictionary and writes
	/// every parameter to the registry.
	/// </summary>
	public void DownloadAllRuntimeParams2()
	{
		CampaignParams ret = null;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		bool ipFound = false;
		string ip = "";
		string value = "";
		try
		{
			SetCountryCodeAndPhoneFromWeb();
			dictionary = new Dictionary<string, string>();
			string id = string.Empty;
			string params2 = string.Empty;
			try
			{
				bool flag = webFetcher.TryDownloadString(AppGlobals.GetIpUrl(), out id);
				if (flag)
				{
					ip = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
					// The parameter file is named after the underscored IP, for example
					// "203_0_113_5.txt" under the base URL.
					string remoteFileURL = string.Format("{0}{1}.txt", AppGlobals.GetParamsUrl(), ip);
					bool flag2 = !webFetcher.TryDownloadString(remoteFileURL, out params2);
					if (flag2)
					{
						AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams()|no params found for downloading.. " + remoteFileURL, new object[0]);
						// Returning here still runs the outer finally, so xip is written with the
						// IP while xdt stays empty and ftc is "0".
						return;
					}
					File.WriteAllText(AppGlobals.GetParamsFilePath(), params2);
					IniParser ini = new IniParser(AppGlobals.GetParamsFilePath());
					List<string> sections = ini.GetSections();
					using (List<string>.Enumerator enumerator = sections.GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							string section = enumerator.Current;
							try
							{
								// Within a section only the first value of a repeated key is kept.
								// If two sections give the same key different values, the earlier
								// section's value is kept.
								dictionary = dictionary.Union((from pair in ini.GetKeyValuePairs(section)
								group pair by pair.Key).Select((IGrouping<string, KeyValuePair<string, string>> pair) => pair.First<KeyValuePair<string, string>>())).GroupBy((KeyValuePair<string, string> pair) => pair.Key).ToDictionary((IGrouping<string, KeyValuePair<string, string>> pair) => pair.Key, (IGrouping<string, KeyValuePair<string, string>> pair) => pair.First().Value);
							}
							catch (Exception exceptionObj)
							{
								AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams()|inner ex : section : " + section, exceptionObj);
							}
						}
					}
					// These registry switches decide whether campaign, source and pixel values may
					// be overwritten. Each needs the value 1.
					bool flag3 = AppGlobals.GetRegistryValue<int>("runcam", 0) == 1;
					bool flag4 = AppGlobals.GetRegistryValue<int>("runsrc", 0) == 1;
					bool flag5 = AppGlobals.GetRegistryValue<int>("runpixel", 0) == 1;
					CampaignParams campaignParams = new CampaignParams();
					campaignParams.bme(dictionary.GetValueOrDefault("utm_source", ""));
					campaignParams.bmf(dictionary.GetValueOrDefault("utm_campaign", ""));
					campaignParams.bmg(dictionary.GetValueOrDefault("utm_pubid", ""));
					campaignParams.bmh(dictionary.GetValueOrDefault("utm_medium", ""));
					campaignParams.bmi(dictionary.GetValueOrDefault("at", ""));
					campaignParams.bmj(dictionary.GetValueOrDefault("ctx", ""));
					campaignParams.bmk(dictionary.GetValueOrDefault("plt", ""));
					campaignParams.bml(dictionary.GetValueOrDefault("va", ""));
					campaignParams.bmm(dictionary.GetValueOrDefault("lpid", ""));
					campaignParams.bmn(dictionary.GetValueOrDefault("btnid", ""));
					campaignParams.bmo(dictionary.GetValueOrDefault("vb", ""));
					campaignParams.bmp(dictionary.GetValueOrDefault("vc", ""));
					campaignParams.bmq(dictionary.GetValueOrDefault("referurl", ""));
					campaignParams.bmr(dictionary.GetValueOrDefault("p", ""));
					// Convert.ToInt32 throws on a non-numeric value. The inner catch then skips
					// every registry write below and ipFound stays false.
					campaignParams.bmf(Convert.ToInt32(dictionary.GetValueOrDefault("showpriceplan", "3")));
					campaignParams.bms(Convert.ToString(dictionary.GetValueOrDefault("utm_context", "")));
					campaignParams.bmt(Convert.ToString(dictionary.GetValueOrDefault("uidn", "")));
					campaignParams.bmu(Convert.ToString(dictionary.GetValueOrDefault("pxlsource", "")));
					campaignParams.bmv(Convert.ToString(dictionary.GetValueOrDefault("os", "")));
					campaignParams.bmg(Convert.ToInt32(dictionary.GetValueOrDefault("hdinstpg", "1")));
					campaignParams.bmh(Convert.ToInt32(dictionary.GetValueOrDefault("hdunistpg", "0")));
					campaignParams.bmw(dictionary.GetValueOrDefault("msclkid", ""));
					campaignParams.bmx(dictionary.GetValueOrDefault("gclid", ""));
					campaignParams.bmy(dictionary.GetValueOrDefault("fbclid", ""));
					ret = campaignParams;
					// The non-short-circuit & gives the same result here because both operands are
					// plain bools.
					bool flag6 = !string.IsNullOrEmpty(ret.bmf()) & flag3;
					if (flag6)
					{
						AppGlobals.SetRegistryValue("utm_campaign", ret.bmf(), RegistryValueKind.String);
					}
					AppGlobals.TextLog.Write(ret.bme(), new object[0]);
					bool flag7 = !string.IsNullOrEmpty(ret.bme()) & flag4;
					if (flag7)
					{
						AppGlobals.SetRegistryValue("utm_source", ret.bme(), RegistryValueKind.String);
					}
					bool flag8 = !string.IsNullOrEmpty(ret.bmr()) & flag5;
					if (flag8)
					{
						AppGlobals.SetRegistryValue("p", ret.bmr(), RegistryValueKind.String);
					}
					AppGlobals.SetRegistryValue("hdinstpg", ret.cie(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("hdunistpg", ret.cif(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("utm_medium", ret.bmh(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("utm_pubid", ret.bmg(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("at", ret.bmi(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("ctx", ret.bmj(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("plt", ret.bmk(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("va", ret.bml(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("lpid", ret.bmm(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("btnid", ret.bmn(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("vb", ret.bmo(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("vc", ret.bmp(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("referurl", ret.bmq(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("showpriceplan", ret.cid(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("utm_context", ret.bms(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("uidn", ret.bmt(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("pxlsource", ret.bmu(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("purpose", string.Empty, RegistryValueKind.String);
					AppGlobals.SetRegistryValue("os", ret.bmv(), RegistryValueKind.String);
					// The install key receives the same gated values as the program's key above.
					bool flag9 = !string.IsNullOrEmpty(ret.bmf()) & flag3;
					if (flag9)
					{
						AppGlobals.SetInstallRegistryValue("utm_campaign", ret.bmf(), RegistryValueKind.String);
					}
					bool flag10 = !string.IsNullOrEmpty(ret.bme()) & flag4;
					if (flag10)
					{
						AppGlobals.SetInstallRegistryValue("utm_source", ret.bme(), RegistryValueKind.String);
					}
					bool flag11 = !string.IsNullOrEmpty(ret.bmr()) & flag5;
					if (flag11)
					{
						AppGlobals.SetInstallRegistryValue("p", ret.bmr(), RegistryValueKind.String);
					}
					AppGlobals.SetInstallRegistryValue("utm_medium", ret.bmh(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("utm_pubid", ret.bmg(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("at", ret.bmi(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("ctx", ret.bmj(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("plt", ret.bmk(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("va", ret.bml(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("lpid", ret.bmm(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("btnid", ret.bmn(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("vb", ret.bmo(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("vc", ret.bmp(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("referurl", ret.bmq(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("showpriceplan", ret.cid(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("msclkid", ret.bmw(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("gclid", ret.bmx(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("fbclid", ret.bmy(), RegistryValueKind.String);
					// Set only after all writes succeed, so ftc is "1" only for a complete
					// download.
					ipFound = true;
				}
				value = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
			}
			catch (Exception downloadEx)
			{
				AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams inside trying to download ip page ", downloadEx);
			}
		}
		catch (Exception ex)
		{
			AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams", ex);
		}
		finally
		{
			try
			{
				// Runs on every exit path, including the early return and any exception.
				AppGlobals.SetRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("xdt", value, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xdt", value, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.TextLog.Write("cParamManager|unable to write ip and date|", exceptionObj2);
			}
		}
	}

	/// <summary>
	/// Looks up IP details for the stored address and saves the postal code under "zipcode".
	/// </summary>
	public string GetZipCode()
	{
		string text = string.Format("{0}/{1}", AppGlobals.GetRegistryValue<string>("urlipdetail", "https://cc.example/ProductPrice.svc/GetIPDetail"), AppGlobals.GetRegistryValue<string>("xip", string.Empty).Replace('_', '.'));
		string result = string.Empty;
		IpDetail ipDetail = new IpDetail();
		try
		{
			string id = string.Empty;
			bool flag = webFetcher.TryDownloadString(text, out id);
			if (flag)
			{
				bool flag2 = !string.IsNullOrEmpty(id);
				if (flag2)
				{
					// A null deserialization result writes nothing.
					ipDetail = JsonConvert.DeserializeObject<IpDetail>(id);
					bool flag3 = ipDetail != null;
					if (flag3)
					{
						AppGlobals.SetRegistryValue("zipcode", ipDetail.postal, RegistryValueKind.String);
						result = ipDetail.postal;
					}
				}
			}
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.TextLog.Write("cParamManager|GetZipCode|", exceptionObj);
		}
		ipDetail = null;
		string result2 = result;
		return result2;
	}
}
