using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Newtonsoft.Json;

/// <summary>
/// Fetches country, public IP and campaign parameters from the web and writes them to the registry
/// through AppGlobals.aip and aiq.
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
			bool flag = webFetcher.axo(AppGlobals.alf(), out outString);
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
				AppGlobals.aip("cd", outString, RegistryValueKind.String);
				AppGlobals.afx.atq("SetCountryCodeAndPhoneFromWeb| country code from web {0}", new object[]
				{
					outString
				});
				// Codes longer than four characters or empty are treated as invalid and replaced
				// with the default.
				bool flag3 = outString.Length > 4 || string.IsNullOrEmpty(outString);
				if (flag3)
				{
					AppGlobals.afx.atq("SetCountryCodeAndPhoneFromWeb| somef thing wrong invalid country code {0}", new object[]
					{
						outString
					});
					outString = val;
					AppGlobals.aip("cd", outString, RegistryValueKind.String);
				}
			}
			else
			{
				AppGlobals.afx.atq("SetCountryCodeAndPhoneFromWeb| unable to fetch country code from web", new object[0]);
				outString = val;
				AppGlobals.aip("cd", outString, RegistryValueKind.String);
			}
			// Phone numbers are looked up per country, for example "PhNo_uk". With no number the
			// country is cleared and phone support switched off.
			string name = "PhNo_" + outString;
			string value = AppGlobals.ain<string>(name, "");
			AppGlobals.aip("PhNo", value, RegistryValueKind.String);
			bool flag4 = !string.IsNullOrEmpty(value);
			if (flag4)
			{
				AppGlobals.aip("country", outString, RegistryValueKind.String);
			}
			else
			{
				AppGlobals.aip("country", "", RegistryValueKind.String);
				AppGlobals.aip("IsPhnEnb", 0, RegistryValueKind.DWord);
			}
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.afx.atq("cParamManager|SetCountryCodeAndPhoneFromWeb|", exceptionObj);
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
			bool flag2 = webFetcher.axo(AppGlobals.alb(), out id);
			if (flag2)
			{
				value = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
			}
			value2 = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.afx.atq("cParamManager|SetIpAddress|", exceptionObj);
		}
		finally
		{
			try
			{
				AppGlobals.aip("xip", value, RegistryValueKind.String);
				AppGlobals.aip("xdt", value2, RegistryValueKind.String);
				AppGlobals.aip("ftc", flag ? "1" : "0", RegistryValueKind.String);
				AppGlobals.aiq("xip", value, RegistryValueKind.String);
				AppGlobals.aiq("xdt", value2, RegistryValueKind.String);
				AppGlobals.aiq("ftc", flag ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.afx.atq("cParamManager|SetIpAddress|unable to write ip and date", exceptionObj2);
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
				bool flag = webFetcher.axo(AppGlobals.alb(), out id);
				if (flag)
				{
					ip = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
					// The parameter file is named after the underscored IP, for example
					// "203_0_113_5.txt" under the base URL.
					string remoteFileURL = string.Format("{0}{1}.txt", AppGlobals.alg(), ip);
					bool flag2 = !webFetcher.axo(remoteFileURL, out params2);
					if (flag2)
					{
						AppGlobals.afx.atq("cParamManager|DownloadAllRuntimeParams()|no params found for downloading.. " + remoteFileURL, new object[0]);
						// Returning here still runs the outer finally, so xip is written with the
						// IP while xdt stays empty and ftc is "0".
						return;
					}
					AppGlobals.afx.atr(params2, AppGlobals.aiv(), false);
					IniParser ini = new IniParser(AppGlobals.aiv());
					List<string> sections = ini.vg();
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
								dictionary = dictionary.Union((from pair in ini.bxt(section)
								group pair by pair.Key).Select((IGrouping<string, KeyValuePair<string, string>> pair) => pair.First<KeyValuePair<string, string>>())).GroupBy((KeyValuePair<string, string> pair) => pair.Key).ToDictionary((IGrouping<string, KeyValuePair<string, string>> pair) => pair.Key, (IGrouping<string, KeyValuePair<string, string>> pair) => pair.First().Value);
							}
							catch (Exception exceptionObj)
							{
								AppGlobals.afx.atq("cParamManager|DownloadAllRuntimeParams()|inner ex : section : " + section, exceptionObj);
							}
						}
					}
					// These registry switches decide whether campaign, source and pixel values may
					// be overwritten. Each needs the value 1.
					bool flag3 = AppGlobals.ain<int>("runcam", 0) == 1;
					bool flag4 = AppGlobals.ain<int>("runsrc", 0) == 1;
					bool flag5 = AppGlobals.ain<int>("runpixel", 0) == 1;
					CampaignParams campaignParams = new CampaignParams();
					campaignParams.bme(dictionary.atw("utm_source", ""));
					campaignParams.bmf(dictionary.atw("utm_campaign", ""));
					campaignParams.bmg(dictionary.atw("utm_pubid", ""));
					campaignParams.bmh(dictionary.atw("utm_medium", ""));
					campaignParams.bmi(dictionary.atw("at", ""));
					campaignParams.bmj(dictionary.atw("ctx", ""));
					campaignParams.bmk(dictionary.atw("plt", ""));
					campaignParams.bml(dictionary.atw("va", ""));
					campaignParams.bmm(dictionary.atw("lpid", ""));
					campaignParams.bmn(dictionary.atw("btnid", ""));
					campaignParams.bmo(dictionary.atw("vb", ""));
					campaignParams.bmp(dictionary.atw("vc", ""));
					campaignParams.bmq(dictionary.atw("referurl", ""));
					campaignParams.bmr(dictionary.atw("p", ""));
					// Convert.ToInt32 throws on a non-numeric value. The inner catch then skips
					// every registry write below and ipFound stays false.
					campaignParams.bmf(Convert.ToInt32(dictionary.atw("showpriceplan", "3")));
					campaignParams.bms(Convert.ToString(dictionary.atw("utm_context", "")));
					campaignParams.bmt(Convert.ToString(dictionary.atw("uidn", "")));
					campaignParams.bmu(Convert.ToString(dictionary.atw("pxlsource", "")));
					campaignParams.bmv(Convert.ToString(dictionary.atw("os", "")));
					campaignParams.bmg(Convert.ToInt32(dictionary.atw("hdinstpg", "1")));
					campaignParams.bmh(Convert.ToInt32(dictionary.atw("hdunistpg", "0")));
					campaignParams.bmw(dictionary.atw("msclkid", ""));
					campaignParams.bmx(dictionary.atw("gclid", ""));
					campaignParams.bmy(dictionary.atw("fbclid", ""));
					ret = campaignParams;
					// The non-short-circuit & gives the same result here because both operands are
					// plain bools.
					bool flag6 = !string.IsNullOrEmpty(ret.bmf()) & flag3;
					if (flag6)
					{
						AppGlobals.aip("utm_campaign", ret.bmf(), RegistryValueKind.String);
					}
					AppGlobals.afx.atq(ret.bme(), new object[0]);
					bool flag7 = !string.IsNullOrEmpty(ret.bme()) & flag4;
					if (flag7)
					{
						AppGlobals.aip("utm_source", ret.bme(), RegistryValueKind.String);
					}
					bool flag8 = !string.IsNullOrEmpty(ret.bmr()) & flag5;
					if (flag8)
					{
						AppGlobals.aip("p", ret.bmr(), RegistryValueKind.String);
					}
					AppGlobals.aip("hdinstpg", ret.cie(), RegistryValueKind.DWord);
					AppGlobals.aip("hdunistpg", ret.cif(), RegistryValueKind.DWord);
					AppGlobals.aip("utm_medium", ret.bmh(), RegistryValueKind.String);
					AppGlobals.aip("utm_pubid", ret.bmg(), RegistryValueKind.String);
					AppGlobals.aip("at", ret.bmi(), RegistryValueKind.String);
					AppGlobals.aip("ctx", ret.bmj(), RegistryValueKind.String);
					AppGlobals.aip("plt", ret.bmk(), RegistryValueKind.String);
					AppGlobals.aip("va", ret.bml(), RegistryValueKind.String);
					AppGlobals.aip("lpid", ret.bmm(), RegistryValueKind.String);
					AppGlobals.aip("btnid", ret.bmn(), RegistryValueKind.String);
					AppGlobals.aip("vb", ret.bmo(), RegistryValueKind.String);
					AppGlobals.aip("vc", ret.bmp(), RegistryValueKind.String);
					AppGlobals.aip("referurl", ret.bmq(), RegistryValueKind.String);
					AppGlobals.aip("showpriceplan", ret.cid(), RegistryValueKind.DWord);
					AppGlobals.aip("utm_context", ret.bms(), RegistryValueKind.String);
					AppGlobals.aip("uidn", ret.bmt(), RegistryValueKind.String);
					AppGlobals.aip("pxlsource", ret.bmu(), RegistryValueKind.String);
					AppGlobals.aip("purpose", string.Empty, RegistryValueKind.String);
					AppGlobals.aip("os", ret.bmv(), RegistryValueKind.String);
					// The second store, aiq, receives the same gated values as aip above.
					bool flag9 = !string.IsNullOrEmpty(ret.bmf()) & flag3;
					if (flag9)
					{
						AppGlobals.aiq("utm_campaign", ret.bmf(), RegistryValueKind.String);
					}
					bool flag10 = !string.IsNullOrEmpty(ret.bme()) & flag4;
					if (flag10)
					{
						AppGlobals.aiq("utm_source", ret.bme(), RegistryValueKind.String);
					}
					bool flag11 = !string.IsNullOrEmpty(ret.bmr()) & flag5;
					if (flag11)
					{
						AppGlobals.aiq("p", ret.bmr(), RegistryValueKind.String);
					}
					AppGlobals.aiq("utm_medium", ret.bmh(), RegistryValueKind.String);
					AppGlobals.aiq("utm_pubid", ret.bmg(), RegistryValueKind.String);
					AppGlobals.aiq("at", ret.bmi(), RegistryValueKind.String);
					AppGlobals.aiq("ctx", ret.bmj(), RegistryValueKind.String);
					AppGlobals.aiq("plt", ret.bmk(), RegistryValueKind.String);
					AppGlobals.aiq("va", ret.bml(), RegistryValueKind.String);
					AppGlobals.aiq("lpid", ret.bmm(), RegistryValueKind.String);
					AppGlobals.aiq("btnid", ret.bmn(), RegistryValueKind.String);
					AppGlobals.aiq("vb", ret.bmo(), RegistryValueKind.String);
					AppGlobals.aiq("vc", ret.bmp(), RegistryValueKind.String);
					AppGlobals.aiq("referurl", ret.bmq(), RegistryValueKind.String);
					AppGlobals.aiq("showpriceplan", ret.cid(), RegistryValueKind.DWord);
					AppGlobals.aip("msclkid", ret.bmw(), RegistryValueKind.String);
					AppGlobals.aip("gclid", ret.bmx(), RegistryValueKind.String);
					AppGlobals.aip("fbclid", ret.bmy(), RegistryValueKind.String);
					// Set only after all writes succeed, so ftc is "1" only for a complete
					// download.
					ipFound = true;
				}
				value = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
			}
			catch (Exception downloadEx)
			{
				AppGlobals.afx.atq("cParamManager|DownloadAllRuntimeParams inside trying to download ip page ", downloadEx);
			}
		}
		catch (Exception ex)
		{
			AppGlobals.afx.atq("cParamManager|DownloadAllRuntimeParams", ex);
		}
		finally
		{
			try
			{
				// Runs on every exit path, including the early return and any exception.
				AppGlobals.aip("xip", ip, RegistryValueKind.String);
				AppGlobals.aip("xdt", value, RegistryValueKind.String);
				AppGlobals.aip("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
				AppGlobals.aiq("xip", ip, RegistryValueKind.String);
				AppGlobals.aiq("xdt", value, RegistryValueKind.String);
				AppGlobals.aiq("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.afx.atq("cParamManager|unable to write ip and date|", exceptionObj2);
			}
		}
	}

	/// <summary>
	/// Looks up IP details for the stored address and saves the postal code under "zipcode".
	/// </summary>
	public string GetZipCode()
	{
		string text = string.Format("{0}/{1}", AppGlobals.ain<string>("urlipdetail", "https://cc.example/ProductPrice.svc/GetIPDetail"), AppGlobals.ain<string>("xip", string.Empty).Replace('_', '.'));
		string result = string.Empty;
		IpDetail ipDetail = new IpDetail();
		try
		{
			string id = string.Empty;
			bool flag = webFetcher.axo(text, out id);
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
						AppGlobals.aip("zipcode", ipDetail.postal, RegistryValueKind.String);
						result = ipDetail.postal;
					}
				}
			}
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.afx.atq("cParamManager|GetZipCode|", exceptionObj);
		}
		ipDetail = null;
		string result2 = result;
		return result2;
	}
}
