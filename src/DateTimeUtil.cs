/*
 * Fetches the current time from a time.gov web page and turns it into a local DateTime.
 * GetCurrentTime chains the two static steps: GetNistTimeInMilliseconds returns Unix-epoch
 * milliseconds as a float, falling back to the local clock on any exception, and
 * NistTimeToDatetime converts that count, using DateTime.Now when it is zero or negative.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class DateTimeUtil
{
    // Nist time.gov
	public static float GetNistTimeInMilliseconds()
    {
        Double unixTime = 0;

        try
        {
            HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");

            webrequest.Method = "GET";
            webrequest.Accept = "text/html, application/xhtml+xml, */*";
            webrequest.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
            webrequest.ContentType = "application/x-www-form-urlencoded";
            webrequest.Timeout = 10000; // Timeout after 10 seconds
            webrequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore); // No caching

            // Get the response.
            using HttpWebResponse webresponse = (HttpWebResponse)webrequest.GetResponse();
            // A non-OK status leaves unixTime at 0, which NistTimeToDatetime turns into
            // DateTime.Now.
            if (webresponse.StatusCode == HttpStatusCode.OK)
            {
                // get the stream that holds response data.
                using Stream responseStream = webresponse.GetResponseStream();

                // Open the stream using a StreamReader for easy access.
                using StreamReader reader = new StreamReader(responseStream);

                // Read the content.
                string response = reader.ReadToEnd();

                // HTML Parse to find UNIX EPOCH TIME in MILLISECONDS
                string pattern = @"(?<=\btime="")[^""]*";
                // The lookbehind takes the quoted value after time=; if it is absent, Value is
                // empty and Convert.ToInt64 throws, landing in the catch.
                string timeText = Regex.Match(response, pattern).Value;

                unixTime = Convert.ToInt64(timeText);
            }
        }
        catch (Exception ex)
        {
            DateTime baseDate = new DateTime(1970, 1, 1);
            // Fallback value: milliseconds since 1970 by the local clock, less seven hours.
            unixTime = (DateTime.Now - baseDate).TotalMilliseconds - (7 * 3600 * 1000);

            Debug.Log(ex.Message);
        }

        return (float)unixTime;
    }

    public static DateTime NistTimeToDatetime (float nistTimeInMilliseconds)
    {
        // Positive counts are read as UTC milliseconds since 1970 and shifted to local time.
        return nistTimeInMilliseconds > 0 ? new DateTime(1970, 1, 1).AddMilliseconds(nistTimeInMilliseconds).ToLocalTime() : DateTime.Now;
    }

    public static DateTime GetCurrentTime()
    {
        return NistTimeToDatetime(GetNistTimeInMilliseconds());
    }
}
