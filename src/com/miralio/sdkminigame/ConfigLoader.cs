/*
 * Decrypts a bundled text resource named Config with AES, using the password and salt set in the
 * inspector. It parses the result as a flat string-to-string map and copies six keyed values into
 * public fields during Awake. Other components read these fields later; for example,
 * ConnectionManager takes urlIAPDoneLog and apiKey. Until this Awake has run, those fields stay
 * empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using LitJson;
using com.dev.util.SecurityHelper;

namespace com.miralio.sdkminigame
{
    public class ConfigLoader : MonoBehaviour
    {
        public string password = string.Empty;
        public string saltKey = string.Empty;

        [HideInInspector]
        public string urlIAPDoneLog = string.Empty;
        [HideInInspector]
        public string urlClickPushLog = string.Empty;
        [HideInInspector]
        public string urlRequestLogClickAds = string.Empty;
        [HideInInspector]
        public string urlGetAdsFromServer = string.Empty;
        [HideInInspector]
        public string urlSendMemberInfor = string.Empty;
        [HideInInspector]
        public string apiKey = string.Empty;

        void Awake()
        {
            AesEncryption decryptor = new AesEncryption(password, saltKey);
            string text = Resources.Load<TextAsset>("Config").text;
            JsonReader reader = new JsonReader(decryptor.Decrypt(text));
            Dictionary<string,string>config = JsonMapper.ToObject<Dictionary<string, string>>(reader);
            if(config != null)
            {
                // Each key must be present, because the Dictionary indexer throws
                // KeyNotFoundException on a missing key; fields assigned before that point keep
                // their new values.
                apiKey = config["apiKey"];
                urlGetAdsFromServer = config["urlGetAdsFromServer"];
                urlRequestLogClickAds = config["urlRequestLogClickAds"];
                urlClickPushLog = config["urlClickPushLog"];
                urlIAPDoneLog = config["urlIAPDoneLog"];
                urlSendMemberInfor = config["urlSendMemberInfor"];
            }
        }
    }
}
