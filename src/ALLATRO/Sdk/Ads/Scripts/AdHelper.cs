/*
 * Static helpers for the ad code: orientation, OS, screen-ratio and device-id lookups, a
 * PlayerPrefs record of the bundles whose reward was already paid, launching an advertised game or
 * opening its store page through Android's package manager, and JSON log posts to the ad host. The
 * three log methods only choose the path and the fields. SendLog builds and sends the request,
 * with the API key and the device id as headers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BestHTTP;
using Newtonsoft.Json;
using UnityEngine;

namespace ALLATRO.Sdk.Ads.Scripts
{
    public static class AdHelper
    {
        // PlayerPrefs key: the bundle ids already rewarded, each followed by ';'.
        private const string RECEIVED_REWARD = "sdk_ads_received_reward";

        // 1 for portrait, as UtilSDK tells the orientation.
        public static int GetOrientation()
        {
            return (int)com.miralio.sdkminigame.UtilSDK.CheckOrientation();
        }

        public static int GetOS()
        {
            return (int)com.miralio.sdkminigame.UtilSDK.CheckOS();
        }

        // 2 for a 4:3-like screen (960-high landscape layout), 1 for wider ones (720-high).
        public static int GetScreenRatio()
        {
            // Long side over short side: 1920×1080 gives 1.78 and so returns 1, while 1024×768
            // gives 1.33 and so returns 2. Max(1, …) keeps a zero-sized side from dividing by
            // zero.
            float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Max(1, Math.Min(Screen.width, Screen.height));
            return ratio < 1.55f ? 2 : 1;
        }

        // The device id the service authentication sends.
        public static string GetDeviceId()
        {
            return ServiceAuthentication.ServiceAuthenController.Instance.GetDeviceId();
        }

        public static string CreateMoneyText(int money)
        {
            return "+" + money;
        }

        public static bool IsReceivedReward(string bundleId)
        {
            // The leading ";" lets the first id match too, and the delimiters on both sides keep
            // "a.b" from matching inside "a.bc", since ";a.bc;" does not contain ";a.b;".
            return (";" + PlayerPrefs.GetString(RECEIVED_REWARD, string.Empty)).Contains(";" + bundleId + ";");
        }

        public static void AddNewBundleReceivedReward(string bundleId)
        {
            if (!IsReceivedReward(bundleId))
            {
                // Checking first keeps each id in the string at most once, and the string stays a
                // run of ids each followed by ';'.
                PlayerPrefs.SetString(RECEIVED_REWARD, PlayerPrefs.GetString(RECEIVED_REWARD, string.Empty) + bundleId + ";");
            }
        }

        public static bool CheckInstall(string bundleId)
        {
            return GetLaunchIntent(bundleId) != null;
        }

        // Launches the game when it is installed, otherwise opens its store page.
        public static void OpenGame(string bundleId, string storeUrl)
        {
            AndroidJavaObject intent = GetLaunchIntent(bundleId);
            if (intent != null)
            {
                GetActivity().Call("startActivity", intent);
            }
            else
            {
                // A bundle with no launch intent goes to the store URL, including when the lookup
                // threw.
                Application.OpenURL(storeUrl);
            }
        }

        public static void SendLogShowAd(string apiKey, string host, string getId, string groupId)
        {
            SendLog(apiKey, host + "/log/show", "getId", getId, "groupId", groupId);
        }

        public static void SendLogClickAd(string apiKey, string host, string getId, int rewarded)
        {
            // rewarded is sent as the string "1" or "0".
            SendLog(apiKey, host + "/log/click", "getId", getId, "rewarded", rewarded.ToString());
        }

        public static void SendLogCloseAd(string apiKey, string host, string groupId)
        {
            SendLog(apiKey, host + "/log/close", "groupId", groupId);
        }

        // Fire and forget: posts the name/value pairs as JSON; the reply is only logged.
        private static void SendLog(string apiKey, string url, params string[] fields)
        {
            try
            {
                // A malformed url makes the Uri constructor throw, and the catch below logs the
                // exception.
                var request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (req, resp) =>
                    Debug.Log("Ad log " + url + ": " + (resp == null ? "no response" : resp.StatusCode.ToString())));
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("X-API-KEY", apiKey);
                request.AddHeader("X-Auth-Device-Id", GetDeviceId());
                var body = new Dictionary<string, string>();
                // Fields are read as name/value pairs. An odd last name is dropped, a repeated
                // name keeps its last value, and a null value, such as the popups' getId, goes out
                // as JSON null.
                for (int i = 0; i + 1 < fields.Length; i += 2)
                {
                    body[fields[i]] = fields[i + 1];
                }
                request.RawData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                request.Send();
            }
            catch (Exception e)
            {
                Debug.Log("Exception " + e);
            }
        }

        private static AndroidJavaObject GetActivity()
        {
            // The activity comes from UnityPlayer's static currentActivity field.
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }

        // Null when the package is not installed (or the device cannot tell).
        private static AndroidJavaObject GetLaunchIntent(string bundleId)
        {
            try
            {
                AndroidJavaObject packageManager = GetActivity().Call<AndroidJavaObject>("getPackageManager");
                return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleId);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
