/*
 * Checks connectivity by fetching a URL, then initializes Unity Ads from Update once that check
 * has succeeded. Show records the reward value and starts a coroutine that waits for an ad to
 * become ready and then shows it. The coroutine reports back through the optional callback and the
 * AdManager delegate fields. HandleShowResult turns the final outcome into further AdManager
 * delegate calls.
 */
using System.Collections;
using ALLATRO.Sdk.ServiceAuthentication;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace ALLATRO.Sdk.Ads.Scripts.UnityAds
{
    public class UnityAdsController : MonoBehaviour
    {
        /// <summary>
        /// Every event goes out through this object's delegate fields, and each field is checked
        /// for null before it is called.
        /// </summary>
        public AdManager adsManager;
        /// <summary>
        /// The iPhone player uses iosGameId; every other platform uses androidGameId.
        /// </summary>
        public string androidGameId, iosGameId, zoneInterstitial, zoneReward;
        private bool isInternet;
        private ShowOptions showOption;
        /// <summary>
        /// HandleShowResult passes this value on. A second Show before the first ad finishes
        /// overwrites it.
        /// </summary>
        private int lastRewardValue;
        /// <summary>
        /// Starts true, so the first successful check leads to initialization in Update.
        /// </summary>
        private bool isInitAds = true;

        //internet
        private string url = "https://www.google.com/";

        private void Start()
        {
            // One ShowOptions object is reused for every Show, so all results go to
            // HandleShowResult.
            showOption = new ShowOptions
            {
                resultCallback = HandleShowResult
            };
            StartCoroutine(Access());
            Advertisement.debugLevel = Advertisement.DebugLevel.Error;
        }

        private void Update()
        {
            // While Access is still running, isInternet is false and nothing happens. Once the
            // check has succeeded and the 2 s delay has passed, this block runs once and then
            // clears the flag.
            if (isInternet && isInitAds)
            {
                Debug.Log("UnityAds start init...");
                if (!Advertisement.isInitialized)
                {
                    Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId, false);
                }

                // The flag is cleared even when Unity Ads was already initialized, so Update does
                // not log or check again.
                isInitAds = false;
            }
        }

        public bool IsAdReady()
        {
            return Advertisement.IsReady();
        }

        /// <summary>
        /// This reruns the connectivity check only after Update has consumed the flag or the last
        /// check failed, so repeated calls do not stack checks.
        /// </summary>
        public void TryInit()
        {
            if (!isInitAds)
            {
                StartCoroutine(Access());
                isInitAds = true;
            }
        }

        /// <summary>
        /// The connectivity check fetches url. Any error reports through the interstitial failure
        /// callback, leaves isInternet false and lets TryInit check again.
        /// </summary>
        IEnumerator Access()
        {
            var www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                isInternet = false;
                isInitAds = false;
                if (adsManager.onAdInterstitialFailedToLoad != null)
                {
                    adsManager.onAdInterstitialFailedToLoad("UnityAd - No Internet");
                }
            }
            else
            {
                // isInternet is not set at once: Update can start initialization no sooner than 2
                // seconds after the response arrives.
                StartCoroutine(SetInternetTrue());
            }
        }

        IEnumerator SetInternetTrue()
        {
            yield return new WaitForSeconds(2);
            isInternet = true;
        }

        public void Show(bool isReward, int rewardValue, UnityAction<bool> callback = null)
        {
            lastRewardValue = rewardValue;
            StartCoroutine(ShowAds(isReward, callback));
        }

        IEnumerator ShowAds(bool isReward, UnityAction<bool> callback = null)
        {
            Debug.Log($"Unity Ads isInitialized 1 : {Advertisement.isInitialized}");
            // When there is no connection, the coroutine ends without calling the callback or any
            // delegate.
            if (isInternet)
            {
                if (!Advertisement.isInitialized)
                {
                    Debug.Log("Unity Ads Init again");
                    // This retry reads ServiceAuthenController.Instance, so that singleton must
                    // exist by the time an ad is shown.
                    Advertisement.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId,
                        ServiceAuthenController.Instance.isSandbox);
                }

                Debug.Log($"Advertisement.IsReady : {Advertisement.IsReady()}");
                // This polls once per frame, for up to 15 seconds, until an ad is ready.
                float timeout = Time.realtimeSinceStartup + 15;
                while (!Advertisement.IsReady() && Time.realtimeSinceStartup < timeout)
                {
                    yield return null;
                }

                // The readiness check is repeated because the loop above can also end on the 15
                // second timeout.
                if (Advertisement.IsReady())
                {
                    if (isReward)
                    {
                        Advertisement.Show(zoneReward, showOption);
                    }
                    else
                    {
                        Advertisement.Show(zoneInterstitial, showOption);
                    }


                    // callback(true) fires as soon as the show is requested, not when the ad ends.
                    // The loaded and opening events fire here for rewarded ads too.
                    if (callback != null)
                    {
                        callback(true);
                    }

                    if (adsManager.onAdInterstitialLoaded != null)
                    {
                        adsManager.onAdInterstitialLoaded();
                    }

                    if (adsManager.onAdInterstitialOpening != null)
                    {
                        adsManager.onAdInterstitialOpening();
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false);
                    }

                    if (adsManager.onAdInterstitialFailedToLoad != null)
                    {
                        adsManager.onAdInterstitialFailedToLoad("I dont know why");
                    }
                }
            }
        }

        /// <summary>
        /// Finished raises leaving-application, then reward with lastRewardValue, then closed, in
        /// that order. The reward event fires even when the ad was an interstitial. Skipped raises
        /// only closed, with no reward, and Failed goes to the failed-to-load delegate.
        /// </summary>
        void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (adsManager.onAdInterstitialLeavingApplication != null)
                    {
                        adsManager.onAdInterstitialLeavingApplication();
                    }

                    if (adsManager.onAdInterstitialReward != null)
                    {
                        adsManager.onAdInterstitialReward(lastRewardValue);
                    }

                    if (adsManager.onAdInterstitialClosed != null)
                    {
                        adsManager.onAdInterstitialClosed();
                    }

                    break;
                case ShowResult.Skipped:
                    if (adsManager.onAdInterstitialClosed != null)
                    {
                        adsManager.onAdInterstitialClosed();
                    }

                    break;

                case ShowResult.Failed:
                    if (adsManager.onAdInterstitialFailedToLoad != null)
                    {
                        adsManager.onAdInterstitialFailedToLoad("The unity ad failed to be shown.");
                    }

                    break;
            }
        }
    }
}
