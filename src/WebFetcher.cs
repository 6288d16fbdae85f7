using System;
using System.Net;
using System.Text;

/// <summary>
/// Fetches text from the program's web services.
/// </summary>
public sealed class WebFetcher
{
    /// <summary>
    /// An HTTP GET: true, with the body, when it succeeds; false, with an empty text, otherwise.
    /// </summary>
    public bool TryDownloadString(string sUrl, out string sText)
    {
        sText = string.Empty;
        try
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                sText = client.DownloadString(sUrl);
            }
            return true;
        }
        catch (Exception ex)
        {
            AppGlobals.TextLog.Write("WebFetcher|TryDownloadString|" + sUrl, ex);
            return false;
        }
    }
}
