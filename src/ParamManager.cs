/*
 * Fills registry values with data fetched from the web. SetIpAddress and DownloadAllRuntimeParams2
 * both begin by calling SetCountryCodeAndPhoneFromWeb and then fetch the public IP.
 * DownloadAllRuntimeParams2 also downloads a text file named after that IP, parses it as INI and
 * copies its campaign keys to the registry, many of them to the install key as well. Both finish
 * by writing xip, xdt and ftc in a finally block, whatever failed earlier. GetZipCode reads the
 * xip stored by those runs, so before either has run it queries with an empty address part.
 */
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
	/// Stores the country code as cd and then picks the phone number registered for that country.
	/// Exceptions are logged and swallowed, leaving whatever was written before the failure.
	/// </summary>
	public void SetCountryCodeAndPhoneFromWeb()
	{
		try
		{
			// Fallback code, used when the download fails or returns an unusable value.
			string val = "in";
			string outString = string.Empty;
			if (webFetcher.TryDownloadString(AppGlobals.GetCountryCodeUrl(), out outString))
			{
				// A response of "GB" with its quotes becomes gb here and is then stored as uk.
				outString = outString.Replace("\"", "").ToLower();
				if (outString == "gb")
				{
					outString = "uk";
				}
				AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
				AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| country code from web {0}", outString);
				// The value is checked only after it was written, so a response longer than four
				// characters, or an empty one, is stored briefly and then replaced by the
				// fallback.
				if (outString.Length > 4 || string.IsNullOrEmpty(outString))
				{
					AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| somef thing wrong invalid country code {0}", outString);
					outString = val;
					AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
				}
			}
			else
			{
				AppGlobals.TextLog.Write("SetCountryCodeAndPhoneFromWeb| unable to fetch country code from web");
				outString = val;
				AppGlobals.SetRegistryValue("cd", outString, RegistryValueKind.String);
			}
			// With code uk this reads PhNo_uk; PhNo is written even when that lookup comes back
			// empty.
			string name = "PhNo_" + outString;
			string value = AppGlobals.GetRegistryValue<string>(name, "");
			AppGlobals.SetRegistryValue("PhNo", value, RegistryValueKind.String);
			if (!string.IsNullOrEmpty(value))
			{
				AppGlobals.SetRegistryValue("country", outString, RegistryValueKind.String);
			}
			else
			{
				// With no phone entry for the country, country is cleared and IsPhnEnb is set to 0
				// as a DWord.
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
	/// Runs the country step, then stores the IP and the time without the campaign download.
	/// </summary>
	public void SetIpAddress()
	{
		// Nothing in this method sets ipFound, so ftc is written as "0" on every run.
		bool ipFound = false;
		string ip = "";
		string date = "";
		try
		{
			// Exceptions inside that call are caught there, so the IP fetch still runs afterwards.
			SetCountryCodeAndPhoneFromWeb();
			string id = string.Empty;
			if (webFetcher.TryDownloadString(AppGlobals.GetIpUrl(), out id))
			{
				// Dots and colons become underscores and quotes are removed, so "x.y" is stored as
				// x_y; if the download fails, ip stays empty.
				ip = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
			}
			// The time is recorded even when the IP download failed, but not when an exception
			// skipped this line.
			date = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
		}
		catch (Exception exceptionObj)
		{
			AppGlobals.TextLog.Write("cParamManager|SetIpAddress|", exceptionObj);
		}
		finally
		{
			// Runs after success or failure alike; the program key and the install key get the
			// same three values, and a failure here is only logged.
			try
			{
				AppGlobals.SetRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("xdt", date, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xdt", date, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.TextLog.Write("cParamManager|SetIpAddress|unable to write ip and date", exceptionObj2);
			}
		}
	}

	/// <summary>
	/// Like SetIpAddress, but it also downloads per-IP parameters and writes them to the registry;
	/// ftc becomes "1" only when every step of that block succeeds.
	/// </summary>
	public void DownloadAllRuntimeParams2()
	{
		// Collects keys from all INI sections; it starts empty, so a missing key falls back to the
		// defaults given below.
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		bool ipFound = false;
		string ip = "";
		string date = "";
		try
		{
			SetCountryCodeAndPhoneFromWeb();
			string id = string.Empty;
			string paramsText = string.Empty;
			try
			{
				if (webFetcher.TryDownloadString(AppGlobals.GetIpUrl(), out id))
				{
					ip = id.Replace('.', '_').Replace(':', '_').Replace("\"", "");
					// The file name is the encoded IP, for example the base URL followed by
					// x_y.txt.
					string remoteFileURL = string.Format("{0}{1}.txt", AppGlobals.GetParamsUrl(), ip);
					if (!webFetcher.TryDownloadString(remoteFileURL, out paramsText))
					{
						AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams()|no params found for downloading.. " + remoteFileURL);
						// Returning still runs the finally block, which writes the IP with an
						// empty date and ftc "0", because date is set only after this block.
						return;
					}
					// The downloaded text overwrites any earlier copy of the params file and is
					// then parsed from disk.
					File.WriteAllText(AppGlobals.GetParamsFilePath(), paramsText);
					IniParser ini = new IniParser(AppGlobals.GetParamsFilePath());
					List<string> sections = ini.GetSections();
					foreach (string section in sections)
					{
						// A section that throws is logged and skipped, and the keys gathered from
						// earlier sections are kept.
						try
						{
							// Within a section only the first value of a repeated key is kept.
							// If two sections give the same key different values, the earlier
							// section's value is kept.
							dictionary = dictionary.Union(ini.GetKeyValuePairs(section).GroupBy(pair => pair.Key).Select(pair => pair.First()))
								.GroupBy(pair => pair.Key).ToDictionary(pair => pair.Key, pair => pair.First().Value);
						}
						catch (Exception exceptionObj)
						{
							AppGlobals.TextLog.Write("cParamManager|DownloadAllRuntimeParams()|inner ex : section : " + section, exceptionObj);
						}
					}
					// Each flag is on only when its registry value equals 1; the default 0 leaves
					// utm_campaign, utm_source and p untouched in both keys.
					bool bRunCampaign = AppGlobals.GetRegistryValue<int>("runcam", 0) == 1;
					bool bRunSource = AppGlobals.GetRegistryValue<int>("runsrc", 0) == 1;
					bool bRunPixel = AppGlobals.GetRegistryValue<int>("runpixel", 0) == 1;
					CampaignParams campaignParams = new CampaignParams();
					campaignParams.SetUtmSource(dictionary.GetValueOrDefault("utm_source", ""));
					campaignParams.SetUtmCampaign(dictionary.GetValueOrDefault("utm_campaign", ""));
					campaignParams.SetUtmPubId(dictionary.GetValueOrDefault("utm_pubid", ""));
					campaignParams.SetUtmMedium(dictionary.GetValueOrDefault("utm_medium", ""));
					campaignParams.SetAt(dictionary.GetValueOrDefault("at", ""));
					campaignParams.SetCtx(dictionary.GetValueOrDefault("ctx", ""));
					campaignParams.SetPlt(dictionary.GetValueOrDefault("plt", ""));
					campaignParams.SetVa(dictionary.GetValueOrDefault("va", ""));
					campaignParams.SetLpId(dictionary.GetValueOrDefault("lpid", ""));
					campaignParams.SetBtnId(dictionary.GetValueOrDefault("btnid", ""));
					campaignParams.SetVb(dictionary.GetValueOrDefault("vb", ""));
					campaignParams.SetVc(dictionary.GetValueOrDefault("vc", ""));
					campaignParams.SetReferUrl(dictionary.GetValueOrDefault("referurl", ""));
					campaignParams.SetPixel(dictionary.GetValueOrDefault("p", ""));
					// Convert.ToInt32 throws on a non-numeric value. The inner catch then logs it
					// and skips every registry write below, so ipFound stays false. A missing key
					// gives the default 3.
					campaignParams.SetShowPricePlan(Convert.ToInt32(dictionary.GetValueOrDefault("showpriceplan", "3")));
					campaignParams.SetUtmContext(dictionary.GetValueOrDefault("utm_context", ""));
					campaignParams.SetUidn(dictionary.GetValueOrDefault("uidn", ""));
					campaignParams.SetPxlSource(dictionary.GetValueOrDefault("pxlsource", ""));
					campaignParams.SetOs(dictionary.GetValueOrDefault("os", ""));
					campaignParams.SetHdInstPg(Convert.ToInt32(dictionary.GetValueOrDefault("hdinstpg", "1")));
					campaignParams.SetHdUnistPg(Convert.ToInt32(dictionary.GetValueOrDefault("hdunistpg", "0")));
					campaignParams.SetMsClkId(dictionary.GetValueOrDefault("msclkid", ""));
					campaignParams.SetGClId(dictionary.GetValueOrDefault("gclid", ""));
					campaignParams.SetFbClId(dictionary.GetValueOrDefault("fbclid", ""));
					// The single & evaluates both sides, and the campaign is written only when it
					// is non-empty and the flag is set.
					if (!string.IsNullOrEmpty(campaignParams.GetUtmCampaign()) & bRunCampaign)
					{
						AppGlobals.SetRegistryValue("utm_campaign", campaignParams.GetUtmCampaign(), RegistryValueKind.String);
					}
					AppGlobals.TextLog.Write(campaignParams.GetUtmSource());
					if (!string.IsNullOrEmpty(campaignParams.GetUtmSource()) & bRunSource)
					{
						AppGlobals.SetRegistryValue("utm_source", campaignParams.GetUtmSource(), RegistryValueKind.String);
					}
					if (!string.IsNullOrEmpty(campaignParams.GetPixel()) & bRunPixel)
					{
						AppGlobals.SetRegistryValue("p", campaignParams.GetPixel(), RegistryValueKind.String);
					}
					// These values are written to the program key even when empty, replacing
					// anything stored there earlier.
					AppGlobals.SetRegistryValue("hdinstpg", campaignParams.GetHdInstPg(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("hdunistpg", campaignParams.GetHdUnistPg(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("utm_medium", campaignParams.GetUtmMedium(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("utm_pubid", campaignParams.GetUtmPubId(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("at", campaignParams.GetAt(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("ctx", campaignParams.GetCtx(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("plt", campaignParams.GetPlt(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("va", campaignParams.GetVa(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("lpid", campaignParams.GetLpId(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("btnid", campaignParams.GetBtnId(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("vb", campaignParams.GetVb(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("vc", campaignParams.GetVc(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("referurl", campaignParams.GetReferUrl(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("showpriceplan", campaignParams.GetShowPricePlan(), RegistryValueKind.DWord);
					AppGlobals.SetRegistryValue("utm_context", campaignParams.GetUtmContext(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("uidn", campaignParams.GetUidn(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("pxlsource", campaignParams.GetPxlSource(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("purpose", string.Empty, RegistryValueKind.String);
					AppGlobals.SetRegistryValue("os", campaignParams.GetOs(), RegistryValueKind.String);
					// The install key receives the same gated values as the program's key above.
					if (!string.IsNullOrEmpty(campaignParams.GetUtmCampaign()) & bRunCampaign)
					{
						AppGlobals.SetInstallRegistryValue("utm_campaign", campaignParams.GetUtmCampaign(), RegistryValueKind.String);
					}
					if (!string.IsNullOrEmpty(campaignParams.GetUtmSource()) & bRunSource)
					{
						AppGlobals.SetInstallRegistryValue("utm_source", campaignParams.GetUtmSource(), RegistryValueKind.String);
					}
					if (!string.IsNullOrEmpty(campaignParams.GetPixel()) & bRunPixel)
					{
						AppGlobals.SetInstallRegistryValue("p", campaignParams.GetPixel(), RegistryValueKind.String);
					}
					// Unlike the program key, the install key does not receive hdinstpg,
					// hdunistpg, utm_context, uidn, pxlsource, purpose or os.
					AppGlobals.SetInstallRegistryValue("utm_medium", campaignParams.GetUtmMedium(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("utm_pubid", campaignParams.GetUtmPubId(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("at", campaignParams.GetAt(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("ctx", campaignParams.GetCtx(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("plt", campaignParams.GetPlt(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("va", campaignParams.GetVa(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("lpid", campaignParams.GetLpId(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("btnid", campaignParams.GetBtnId(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("vb", campaignParams.GetVb(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("vc", campaignParams.GetVc(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("referurl", campaignParams.GetReferUrl(), RegistryValueKind.String);
					AppGlobals.SetInstallRegistryValue("showpriceplan", campaignParams.GetShowPricePlan(), RegistryValueKind.DWord);
					// The click identifiers go only to the program key, through SetRegistryValue.
					AppGlobals.SetRegistryValue("msclkid", campaignParams.GetMsClkId(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("gclid", campaignParams.GetGClId(), RegistryValueKind.String);
					AppGlobals.SetRegistryValue("fbclid", campaignParams.GetFbClId(), RegistryValueKind.String);
					// Reached only when the IP, the parameter file and every write above succeeded
					// without an exception.
					ipFound = true;
				}
				// Also set when the IP download failed, so xdt then carries a time while xip is
				// empty.
				date = DateTime.UtcNow.ToString("MM-dd-yyy hh:mm:ss tt");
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
			// Writes the same three values as SetIpAddress to both keys, whatever happened above.
			try
			{
				AppGlobals.SetRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("xdt", date, RegistryValueKind.String);
				AppGlobals.SetRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xip", ip, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("xdt", date, RegistryValueKind.String);
				AppGlobals.SetInstallRegistryValue("ftc", ipFound ? "1" : "0", RegistryValueKind.String);
			}
			catch (Exception exceptionObj2)
			{
				AppGlobals.TextLog.Write("cParamManager|unable to write ip and date|", exceptionObj2);
			}
		}
	}

	/// <summary>
	/// Asks an IP detail service about the stored address and returns its postal field, or an empty
	/// string on any failure or empty response.
	/// </summary>
	public string GetZipCode()
	{
		// The service URL comes from the urlipdetail registry value when one is present. Replacing
		// underscores with dots undoes the encoding of xip, so x_y is sent as x.y.
		string text = string.Format("{0}/{1}", AppGlobals.GetRegistryValue<string>("urlipdetail", "https://cc.example/ProductPrice.svc/GetIPDetail"), AppGlobals.GetRegistryValue<string>("xip", string.Empty).Replace('_', '.'));
		string result = string.Empty;
		try
		{
			string id = string.Empty;
			if (webFetcher.TryDownloadString(text, out id))
			{
				if (!string.IsNullOrEmpty(id))
				{
					// JSON that deserializes to null leaves the result empty and the registry
					// untouched.
					IpDetail ipDetail = JsonConvert.DeserializeObject<IpDetail>(id);
					if (ipDetail != null)
					{
						// The result may be null if the JSON has no postal field.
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
		return result;
	}
}
