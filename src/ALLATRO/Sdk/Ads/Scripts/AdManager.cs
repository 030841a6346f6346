/*
 * Fetches ad placements from an ad server and sends each show request to the full or not-full
 * popup, AdMob or Unity Ads controller. LoadInterstitialAd starts a coroutine that waits for an
 * access token, then LoadAd sends a GET request carrying the device id and token. LoadAdCallback
 * parses the reply, stores the ad type and reward for the placement id, and passes popup content
 * to the matching popup controller. IsInterstitialAdLoaded and ShowInterstitialAd branch on that
 * stored type. ShowInterstitialAd records the last shown id, which OnBack uses to close a visible
 * popup, and the banner calls go straight to the AdMob controller.
 */
using ALLATRO.Sdk.Ads.Scripts.AdMob;
using ALLATRO.Sdk.Ads.Scripts.Popup;
using ALLATRO.Sdk.Ads.Scripts.UnityAds;
using ALLATRO.Sdk.ServiceAuthentication;
using BestHTTP;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts
{
    public class AdManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake and read by callers, so exactly one AdManager should exist per
        /// session.
        /// </summary>
        public static AdManager Instance { get; private set; }

        public FullPopupController fullAd;
        public NotFullPopupController notFullAd;
        public AdMobController admob;
        public UnityAdsController unityAds;
        public ImageLoader imageLoader;
        public Sprite coinSprite;

        /// <summary>
        /// Base URL for ad requests, chosen from the auth controller's sandbox flag; it stays empty
        /// until Awake or LoadAd fills it.
        /// </summary>
        private string hostAddress = string.Empty;

        /// <summary>
        /// Maps a placement id to the ad type code from its last successful reply: 0 none, 1 full
        /// popup, 2 not-full popup, 3 AdMob interstitial, 4 Unity interstitial, 5 AdMob rewarded, 6
        /// Unity rewarded. Entries are only ever overwritten, never removed.
        /// </summary>
        Dictionary<int, int> dictAdLoaded = new Dictionary<int, int>();
        /// <summary>
        /// Reward amount per placement id, written together with dictAdLoaded and passed to the
        /// AdMob and Unity Ads show calls.
        /// </summary>
        Dictionary<int, int> dictRewardValue = new Dictionary<int, int>();

        /// <summary>
        /// Placement id of the latest ShowInterstitialAd call that passed the loaded check, read by
        /// OnBack; it defaults to 0 before any show.
        /// </summary>
        private int lastShowAdId;

        /// <summary>
        /// Within this class, only the loaded, failed-to-load and closed callbacks are raised; the
        /// failed-to-load callback receives a reason string.
        /// </summary>
        public OnAdInterstitialLoaded onAdInterstitialLoaded { get; set; }
        public OnAdInterstitialFailedToLoad onAdInterstitialFailedToLoad { get; set; }
        public OnAdInterstitialOpening onAdInterstitialOpening { get; set; }
        public OnAdInterstitialClosed onAdInterstitialClosed { get; set; }
        public OnAdInterstitialLeavingApplication onAdInterstitialLeavingApplication { get; set; }
        public OnAdInterstitialReward onAdInterstitialReward { get; set; }

        /// <summary>
        /// The first instance becomes the singleton and later ones destroy their GameObject; the
        /// host lookup requires ServiceAuthenController.Instance to exist already.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(this);
            GetHostAddress();
        }
                
        /// <summary>
        /// Load Interstitial ad
        /// </summary>
        /// <param name="id"></param>
        public void LoadInterstitialAd(int id = 1)
        {
            // Loading is asynchronous: the result arrives through the events, and
            // IsInterstitialAdLoaded returns false for this id until a reply has been recorded.
            StartCoroutine(GetAd(id));
        }

        /// <summary>
        /// Checks for a token every 0.5 s, for at most 30 checks (15 s); for example, a token that
        /// appears at 2.3 s is found at the 2.5 s check.
        /// </summary>
        IEnumerator GetAd(int id)
        {
            float timeTry = 15;
            while (timeTry > 0 && string.IsNullOrEmpty(ServiceAuthenController.Instance.GetCurrentAccessToken()))
            {
                timeTry -= 0.5f;
                yield return new WaitForSeconds(0.5f);
            }

            // The token is read again after the loop, so a timeout reaches the failure branch
            // below and raises "No access token".
            string accessToken = ServiceAuthenController.Instance.GetCurrentAccessToken();
            if (string.IsNullOrEmpty(accessToken))
            {
                onAdInterstitialFailedToLoad?.Invoke("No access token");
                yield break;
            }

            LoadAd(accessToken, id);
        }

        private void LoadAd(string serviceToken, int id)
        {
            // Recomputes the host if it is still empty, for example when the sandbox flag was not
            // available in Awake.
            if (string.IsNullOrEmpty(hostAddress)) GetHostAddress();
            try
            {
                StringBuilder urlBuilder = new StringBuilder();
                urlBuilder.Append(hostAddress);
                urlBuilder.Append("/popup/get");

                // Builds a query such as "/popup/get?orientation=…&os=…&id=2&ratio=…", where
                // orientation, OS and screen ratio come from AdHelper.
                urlBuilder.Append("?orientation=" + AdHelper.GetOrientation());
                urlBuilder.Append("&os=" + AdHelper.GetOS());
                urlBuilder.Append("&id=" + id);
                urlBuilder.Append("&ratio=" + AdHelper.GetScreenRatio());

                // The lambda captures id, so the reply is stored against the placement that asked
                // for it, even when several loads overlap.
                var request = new HTTPRequest(new Uri(urlBuilder.ToString()), HTTPMethods.Get, (req, resp) => LoadAdCallback(id, resp));
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddHeader("X-Auth-Device-Id", AdHelper.GetDeviceId());
                request.AddHeader("X-Auth-Token", serviceToken);
                request.Send();
            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the request are only logged here; the
                // failed-to-load event is not raised for them.
                Debug.Log("Exception " + ex);
            }
        }

        // Records the placement's ad type and reward; the popups also keep the cards.
        private void LoadAdCallback(int id, HTTPResponse resp)
        {
            try
            {
                // A null response, a non-success status or an empty body counts as a load failure.
                if (resp == null || !resp.IsSuccess || string.IsNullOrEmpty(resp.DataAsText))
                {
                    // An unauthorized status calls GetAccessToken(true) on the auth controller
                    // before reporting the failure; the load itself is not retried here.
                    if (resp != null && resp.StatusCode == ServiceAuthentication.Constants.HTTP_UNAUTHORIZED) ServiceAuthenController.Instance.GetAccessToken(true);
                    onAdInterstitialFailedToLoad?.Invoke(resp == null ? "Reponse NULL or Cannot connect to server" : resp.StatusCode + " " + resp.Message);
                    return;
                }
                // The server wraps the payload in AdResponse, and any error above 0 or a missing
                // content object is reported as a failure. JSON exceptions fall through to the
                // catch below and are only logged.
                AdResponse<PopupResponse> responseData = JsonConvert.DeserializeObject<AdResponse<PopupResponse>>(resp.DataAsText);
                if (responseData.error > 0 || responseData.content == null)
                {
                    onAdInterstitialFailedToLoad?.Invoke("error = " + responseData.error);
                    return;
                }
                PopupResponse content = responseData.content;
                // The type is stored for every reply, but only types 1 and 2 receive content here;
                // types 3–6 are fetched from their SDKs when IsInterstitialAdLoaded is called.
                dictAdLoaded[id] = content.AdType;
                AddToDictRewardValue(id, content.Reward);
                if (content.AdType == 1) fullAd.SetData(id, content, hostAddress);
                else if (content.AdType == 2) notFullAd.SetData(id, content, hostAddress);
                onAdInterstitialLoaded?.Invoke();
            }
            catch (Exception ex)
            {
                Debug.Log("Exception " + ex);
            }
        }

        /// <summary>
        /// This check can change state: an unknown id starts a server load, and SDK types that are
        /// not ready start a request or init. In both cases it returns false, so polling later can
        /// return true. Unrecognised type codes return false, and exceptions are logged and return
        /// false.
        /// </summary>
        public bool IsInterstitialAdLoaded(int id = 1)
        {
            try
            {
                if (dictAdLoaded.ContainsKey(id))
                {
                    switch (dictAdLoaded[id])
                    {
                        //TYPE_NONE
                        case 0:
                            {
                                // Type 0 means the server sent no ad; the closed event fires at
                                // once and the method reports true, so the flow continues as if an
                                // ad had finished.
                                onAdInterstitialClosed?.Invoke();
                                return true;
                            }
                        //TYPE_FULL_POPUP, TYPE_NOT_FULL_POPUP: their cards came with the reply
                        case 1:
                        case 2:
                            return true;
                        //TYPE_ADMOB_INTERSTITIAL
                        case 3:
                            {
                                // The AdMob interstitial request starts here, and a later call
                                // picks up the result.
                                if (!admob.IsInitInterstitial())
                                {
                                    admob.RequestInterstitial();
                                    return false;
                                }
                                else return true;
                            }
                        //TYPE_UNITY_INTERSTITIAL
                        case 4:
                            {
                                if (!unityAds.IsAdReady())
                                {
                                    unityAds.TryInit();
                                    return false;
                                }
                                else return true;
                            }
                        //TYPE_ADMOB_REWARD_VIDEO
                        case 5:
                            {
                                if (!admob.IsRewardedAdsLoaded())
                                {
                                    admob.RequestRewardBasedVideo();
                                    return false;
                                }
                                else return true;
                            }
                        //TYPE_UNITY_REWARD_VIDEO
                        case 6:
                            {
                                if (!unityAds.IsAdReady())
                                {
                                    unityAds.TryInit();
                                    return false;
                                }
                                else return true;
                            }
                        default:
                            return false;
                    }
                }
                else
                {
                    // The load starts in the background, and this call still returns false below.
                    LoadInterstitialAd(id);
                }

            }
            catch (Exception ex)
            {
                Debug.Log("Exception " + ex);
            }

            return false;
        }

        public bool ShowInterstitialAd(int id = 1)
        {
            // Because of the check above, an unloaded placement starts a load and returns false,
            // and a type-0 placement raises the closed event and returns true without showing
            // anything.
            if (!IsInterstitialAdLoaded(id)) return false;

            try
            {
                if (dictAdLoaded.ContainsKey(id))
                {
                    // The reward defaults to 0, but a successful load always records one alongside
                    // the type.
                    int rewards = 0;
                    if (dictRewardValue.ContainsKey(id))
                    {
                        rewards = dictRewardValue[id];
                    }

                    // Set before the switch, so OnBack targets this placement even for SDK types,
                    // where OnBack then returns false.
                    lastShowAdId = id;
                    switch (dictAdLoaded[id])
                    {
                        //TYPE_NONE
                        case 0:
                            {
                                return true;
                            }
                        //TYPE_FULL_POPUP
                        case 1:
                            {
                                fullAd.ShowAd(id);
                                return true;
                            }
                        //TYPE_NOT_FULL_POPUP
                        case 2:
                            {
                                notFullAd.ShowAd(id);
                                return true;
                            }
                        //TYPE_ADMOB_INTERSTITIAL
                        case 3:
                            {
                                admob.ShowInterstitialAd(rewards);
                                return true;
                            }
                        //TYPE_UNITY_INTERSTITIAL
                        case 4:
                            {
                                // The first argument selects rewarded (true in case 6) or
                                // interstitial playback; no completion callback is passed.
                                unityAds.Show(false, rewards, null);
                                return true;
                            }
                        //TYPE_ADMOB_REWARD_VIDEO
                        case 5:
                            {
                                admob.ShowRewardedVideoAd(rewards);
                                return true;
                            }
                        //TYPE_UNITY_REWARD_VIDEO
                        case 6:
                            {
                                unityAds.Show(true, rewards, null);
                                return true;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Exception " + ex);
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the last shown placement is a popup (type 1 or 2) that is still
        /// showing and has just been closed; on false, the caller handles the back action itself.
        /// </summary>
        public bool OnBack()
        {
            try
            {
                if (dictAdLoaded.ContainsKey(lastShowAdId))
                {
                    switch (dictAdLoaded[lastShowAdId])
                    {
                        //TYPE_FULL_POPUP
                        case 1:
                            {
                                if (fullAd.IsAdShowing())
                                {
                                    fullAd.CloseAds();
                                    return true;
                                }
                                else return false;
                            }
                        //TYPE_NOT_FULL_POPUP
                        case 2:
                            {
                                if (notFullAd.IsAdShowing())
                                {
                                    notFullAd.CloseAds();
                                    return true;
                                }
                                else return false;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.Log("Exception " + ex);
            }

            return false;
        }

        private void GetHostAddress()
        {
            // The sandbox flag on the auth controller chooses between the two base URLs.
            if (ServiceAuthenController.Instance.isSandbox)
            {
                hostAddress = "https://sandbox-authen.ads.example";
            }
            else
            {
                hostAddress = "https://api.ads.example";
            }
        }
        
        /// <summary>
        /// Inserts or overwrites, so a placement's reward always reflects its latest reply.
        /// </summary>
        private void AddToDictRewardValue(int id, int value)
        {
            if (dictRewardValue.ContainsKey(id))
            {
                dictRewardValue[id] = value;
            }
            else
            {
                dictRewardValue.Add(id, value);
            }
        }

        /// <summary>
        /// Banner calls go straight to the AdMob controller; only ShowBanner catches and logs
        /// exceptions, while HideBanner and GetBannerHeight let them propagate.
        /// </summary>
        public void ShowBanner(UnityAction<AdEnums.BannerResponse> callbackEvent = null)
        {
            try
            {
                admob.ShowBanerAd(callbackEvent);
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }
        }
        public void HideBanner()
        {
            admob.HideBannerAd();
        }
        public int GetBannerHeight() {
            return admob.GetBannerAdsHeight();
        }
    }
}
