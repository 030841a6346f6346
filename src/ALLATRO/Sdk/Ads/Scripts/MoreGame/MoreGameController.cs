/*
 * Runs the "more games" ad panel. It fetches a list of promoted games from a host chosen by the
 * sandbox flag, or reuses a copy of the raw JSON kept in PlayerPrefs for 15 minutes. It then fills
 * the MoreGameItem slots in the scene and slides the panel up on ShowAd and back down on close or
 * click. Loading goes LoadAd, then the GetAd coroutine waiting for an access token, then the HTTP
 * GetAd, then GetAdCallback and TakeAdData, which fills cacheMoreGame and raises onMoreGameLoaded.
 * ShowAd, ClickAd and CloseAd all depend on cacheMoreGame. The flags isAdLoading and isAdShowing
 * block overlapping loads and repeated shows, and ResetAd clears both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BestHTTP;
using ALLATRO.Sdk.ServiceAuthentication;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts.MoreGame
{
    public class MoreGameController : MonoBehaviour
    {
        public string apiKey = string.Empty;

        // list popup
        public GameObject panelAd;
        /// <summary>
        /// Fixed pool of item slots; its size caps how many ads are kept and how large a limit is
        /// sent to the server.
        /// </summary>
        public List<MoreGameItem> listAdItem = new List<MoreGameItem>();
        public Image scrollBarHandleImage;
        public Sprite spriteCoin;
        public RectTransform moreGameTransform;
        public ImageLoader imageLoader;
        private string hostAddress = string.Empty;
        private const string pathGetMoreGame = "/moregames/get";
        /// <summary>
        /// Last accepted response, already trimmed to listAdItem.Count entries; null until the
        /// first successful load.
        /// </summary>
        private MoreGameResponse cacheMoreGame;
        private float scrollBarShowTimeMax = 0.3f; // set thoi gian animation
        private float scrollBarShowTime = 0.3f;
        private bool isAnimationMoveUp = true;
        public OnMoreGameLoaded onMoreGameLoaded { get; set; }
        public OnMoreGameFailedToLoad onMoreGameFailedToLoad { get; set; }
        public OnMoreGameOpening onMoreGameOpening { get; set; }
        public OnMoreGameClosed onMoreGameClosed { get; set; }
        public OnMoreGameLeavingApplication onMoreGameLeavingApplication { get; set; }
        public OnMoreGameReward onMoreGameReward { get; set; }

        // data caching
        private const string MOREGAME_CACHE_TIME = "sdk_ads_moregame_cache_time";
        private const string MOREGAME_CACHE = "sdk_ads_moregame_cache";
        /// <summary>
        /// Minutes a stored response stays usable before LoadAd goes to the network again.
        /// </summary>
        private const int MOREGAME_CACHE_TIMEOUT = 15;
        private bool isAdLoading;
        private bool isAdShowing;
        private int lastOffset;
        private int lastLimit;

        // Move up and down 
        private Vector3 firstPoint;
        private Vector3 secondPoint;
        private RectTransform panelRectTransform;
        private float startTime;
        private float journeyLength;

        private void Awake()
        {
            panelRectTransform = panelAd.GetComponent<RectTransform>();
        }

        /// <summary>
        /// The scroll-bar handle fades from white to transparent over scrollBarShowTimeMax seconds
        /// after each scroll. While the panel moves, the handle is forced fully transparent. The
        /// move-down branch checks panelAd.active rather than isAdShowing, because closing or
        /// clicking clears isAdShowing before the slide-out finishes.
        /// </summary>
        private void Update()
        {
            if (isAdShowing)
            {
                // Scroll Bar
                if (scrollBarShowTime > 0)
                {
                    scrollBarShowTime -= Time.deltaTime;
                    if (scrollBarShowTime < 0)
                    {
                        scrollBarShowTime = 0;
                    }

                    // For example, 0.15 s left of 0.3 s gives a color of white times 0.5, alpha
                    // included, so the handle is half transparent.
                    scrollBarHandleImage.color = Color.white * scrollBarShowTime / scrollBarShowTimeMax;
                }

                // Panel animation
                if (isAnimationMoveUp)
                {
                    // Movement stops once the panel is within 5 units of the target.
                    if (System.Math.Abs(moreGameTransform.localPosition.y - secondPoint.y) > 5)
                    {
                        scrollBarHandleImage.color = Color.white * 0;
                        // The fraction grows at 250 units per second over the full journey and is
                        // applied to the current position, so motion eases out. With journeyLength
                        // 419, the fraction is about 0.6 after 1 s, and Lerp clamps it at 1.
                        float distCovered = (Time.time - startTime) * 250;
                        float fractionOfJourney = distCovered / journeyLength;
                        moreGameTransform.localPosition = Vector3.Lerp(moreGameTransform.localPosition, secondPoint,
                            fractionOfJourney);
                    }
                }
            }

            if (panelAd.active && !isAnimationMoveUp)
            {
                if (System.Math.Abs(moreGameTransform.localPosition.y - firstPoint.y) > 5f)
                {
                    scrollBarHandleImage.color = Color.white * 0;
                    float distCovered = (Time.time - startTime) * 250;
                    float fractionOfJourney = distCovered / journeyLength;
                    moreGameTransform.localPosition = Vector3.Lerp(moreGameTransform.localPosition, firstPoint,
                        fractionOfJourney);
                }
            }
        }

        /// <summary>
        /// Returns true when a showing panel was closed, letting the caller consume the back press;
        /// otherwise it returns false.
        /// </summary>
        public bool OnBack()
        {
            try
            {
                if (isAdShowing)
                {
                    CloseAd();
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            return false;
        }

        /// <summary>
        /// Restarts the handle fade from fully opaque; meant to be hooked to the scroll bar's
        /// value-changed event.
        /// </summary>
        public void OnScrollBarValueChange()
        {
            scrollBarShowTime = scrollBarShowTimeMax;
            scrollBarHandleImage.color = Color.white;
        }

        public bool IsAdShowing()
        {
            return isAdShowing;
        }

        public bool IsAdLoaded()
        {
            if (cacheMoreGame != null && cacheMoreGame.ListAdData != null && cacheMoreGame.ListAdData.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When isGetNew is false, a stored response newer than 15 minutes with at least one ad is
        /// applied through TakeAdData and no request is sent. A zero offset or limit is left out of
        /// the query. A limit above the slot count is lowered to the slot count.
        /// </summary>
        public void LoadAd(bool isGetNew = false, int offset = 0, int limit = 0)
        {
            if (string.IsNullOrEmpty(hostAddress))
            {
                GetHostAddress();
            }
            if (isAdLoading)
            {
                return;
            }
            
            if (!isGetNew)
            {
                // The time is written as DateTime.UtcNow.ToString() in GetAdCallback, so the
                // parsed value is compared against UtcNow.
                var moregameCacheTime = PlayerPrefs.GetString(MOREGAME_CACHE_TIME, null);
                var moregameCache = PlayerPrefs.GetString(MOREGAME_CACHE, null);
                if (!string.IsNullOrEmpty(moregameCacheTime) && !string.IsNullOrEmpty(moregameCache))
                {
                    // Convert the saved time string to DateTime
                    DateTime savedTime = DateTime.Parse(moregameCacheTime);

                    // Check if the cache is still valid
                    if (DateTime.Compare(savedTime.AddMinutes(MOREGAME_CACHE_TIMEOUT), DateTime.UtcNow) > 0)
                    {
                        // Still valid, load local
                        AdResponse<MoreGameResponse> responseData = JsonConvert.DeserializeObject<AdResponse<MoreGameResponse>>(moregameCache);
                        MoreGameResponse response = responseData.content;
                        if (response != null && response.ListAdData != null && response.ListAdData.Count > 0)
                        {
                            TakeAdData(response);
                            return;
                        }
                    }
                }
            }
            try
            {
                if (limit > listAdItem.Count)
                {
                    limit = listAdItem.Count;
                }

                // Stored so that ShowAd can retry with the same paging after a failed show.
                lastOffset = offset;
                lastLimit = limit;
                isAdLoading = true;
                StartCoroutine(GetAd(offset, limit));               
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        /// <summary>
        /// Shows nothing and reports a failure while an ad is showing, while a load is running, or
        /// before any data exists. In those cases it also starts LoadAd with the last offset and
        /// limit so a later call can succeed. On success only the first min(slots, ads) items
        /// refresh their buttons.
        /// </summary>
        public bool ShowAd()
        {
            try
            {
                if (isAdShowing || isAdLoading || cacheMoreGame == null)
                {
                    if (this.onMoreGameFailedToLoad != null)
                    {
                        this.onMoreGameFailedToLoad(0, "isAdsShowing OR isAdsLoading", null);
                    } 
                    LoadAd(false,lastOffset,lastLimit);
                    return false;
                }

                if (cacheMoreGame == null)
                {
                    if (this.onMoreGameFailedToLoad != null)
                    {
                        this.onMoreGameFailedToLoad.Invoke(0, "Ad not loaded", null);
                    }
                    return false;
                }

                if (cacheMoreGame.ListAdData.Count == 0)
                {
                    return false;
                }

                isAdShowing = true;
                panelAd.SetActive(true);
                for (var i = 0; i < listAdItem.Count; i++)
                {
                    if (i < cacheMoreGame.ListAdData.Count)
                    {
                        listAdItem[i].SetButton();
                    }
                    else
                    {
                        break;
                    }
                }

                if (onMoreGameOpening != null)
                {
                    onMoreGameOpening();
                }

                AdHelper.SendLogShowAd(apiKey, hostAddress, null, cacheMoreGame.GroupId);

                // The start and end heights are in canvas units. Screen.height / 2 / height always
                // comes to about 640 in portrait and 360 in landscape, or 480 when GetScreenRatio
                // returns 2. For example, portrait with 2 ads gives secondPoint.y = 639 - 640 =
                // -1.
                float height = 0;
                if (AdHelper.GetOrientation() == 1)
                {
                    height = Screen.height / 1280f;
                    if (cacheMoreGame.ListAdData.Count == 1)
                    {
                        secondPoint = Vector3.up * (409 - Screen.height / 2 / height);
                        Debug.Log(secondPoint);
                    }
                    else if (cacheMoreGame.ListAdData.Count == 2)
                    {
                        secondPoint = Vector3.up * (639 - Screen.height / 2 / height);
                    }
                    else if (cacheMoreGame.ListAdData.Count == 3)
                    {
                        secondPoint = Vector3.up * (869 - Screen.height / 2 / height);
                    }
                    else if (cacheMoreGame.ListAdData.Count == 4)
                    {
                        secondPoint = Vector3.up * (1099 - Screen.height / 2 / height);
                    }
                    else
                    {
                        secondPoint = Vector3.up * (1223.4f - Screen.height / 2 / height);
                    }
                }
                else
                {
                    height = Screen.height / 720f;
                    if (AdHelper.GetScreenRatio() == 2)
                    {
                        height = Screen.height / 960f;
                    }

                    if (cacheMoreGame.ListAdData.Count == 1)
                    {
                        secondPoint = Vector3.up * (299 - Screen.height / 2 / height);
                    }
                    else if (cacheMoreGame.ListAdData.Count == 2)
                    {
                        secondPoint = Vector3.up * (449 - Screen.height / 2 / height);
                    }
                    else if (cacheMoreGame.ListAdData.Count == 3)
                    {
                        secondPoint = Vector3.up * (599 - Screen.height / 2 / height);
                    }
                    else
                    {
                        secondPoint = Vector3.up * (689 - Screen.height / 2 / height);
                    }
                }

                // In portrait this is about -650, just below the visible area, and the panel is
                // placed there before sliding up.
                firstPoint = Vector3.up * ((-1 * Screen.height) / 2 / height - 10);
                moreGameTransform.localPosition = firstPoint;

                startTime = Time.time;
                journeyLength = Vector3.Distance(firstPoint, secondPoint);
                isAnimationMoveUp = true;
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            return false;
        }

        /// <summary>
        /// First throws InvalidOperationException when no cached ad has this id. The reward event
        /// and the click log with flag 1 happen only while AdHelper.IsReceivedReward is false for
        /// the bundle. The bundle is then marked, so a second click on it logs flag 0 and grants
        /// nothing.
        /// </summary>
        public void ClickAd(string adGetId)
        {
            MoreGameData ad = cacheMoreGame.ListAdData.First(a => a.GetId == adGetId);
            if (!AdHelper.IsReceivedReward(ad.BundleId))
            {
                AdHelper.SendLogClickAd(apiKey, hostAddress, adGetId, 1);
                AdHelper.AddNewBundleReceivedReward(ad.BundleId);
                if (onMoreGameLeavingApplication != null)
                {
                    onMoreGameLeavingApplication();
                }

                if (onMoreGameReward != null)
                {
                    onMoreGameReward(ad.Reward);
                }
            }
            else
            {
                AdHelper.SendLogClickAd(apiKey, hostAddress, adGetId, 0);
                if (onMoreGameLeavingApplication != null)
                {
                    onMoreGameLeavingApplication();
                }
            }
            // Clears the flags before the store opens and the slide-out begins; HidePanelAd
            // deactivates the panel 0.5 s later.
            ResetAd();
            AdHelper.OpenGame(ad.BundleId, ad.StoreUrl);
            startTime = Time.time;
            journeyLength = Vector3.Distance(secondPoint, firstPoint);
            isAnimationMoveUp = false;
            StartCoroutine("HidePanelAd");
        }

        public void CloseAd()
        {
            if (onMoreGameClosed != null)
            {
                onMoreGameClosed();
            }
            // Uses cacheMoreGame.GroupId, so the controller must already hold data when the panel
            // is closed.
            AdHelper.SendLogCloseAd(apiKey, hostAddress, cacheMoreGame.GroupId);
            startTime = Time.time;
            journeyLength = Vector3.Distance(secondPoint, firstPoint);
            isAnimationMoveUp = false;
            StartCoroutine("HidePanelAd");
            ResetAd();
        }

        IEnumerator HidePanelAd()
        {
            yield return new WaitForSeconds(0.5f);
            panelAd.SetActive(false);
        }

        private void ResetAd()
        {
            isAdShowing = false;
            isAdLoading = false;
        }

        /// <summary>
        /// Ignores an empty response, so a bad reply leaves the previous cacheMoreGame in place.
        /// Surplus ads are removed from the end. For example, 7 ads with 5 slots keeps the first 5,
        /// and slots past the ad count are hidden.
        /// </summary>
        private void TakeAdData(MoreGameResponse moreGameResponse)
        {
            if (moreGameResponse == null ||
                moreGameResponse.ListAdData == null ||
                moreGameResponse.ListAdData.Count == 0)
            {
                return;
            }
            while (moreGameResponse.ListAdData.Count > listAdItem.Count)
            {
                moreGameResponse.ListAdData.RemoveAt(moreGameResponse.ListAdData.Count - 1);
            }
            cacheMoreGame = moreGameResponse;
            for (var i = 0; i < listAdItem.Count; i++)
            {
                if (i < cacheMoreGame.ListAdData.Count)
                {
                    MoreGameData moreGameData = cacheMoreGame.ListAdData[i];
                    listAdItem[i].gameObject.SetActive(true);
                    if (i == 0)
                    {
                        listAdItem[i].SetItem(moreGameData, spriteCoin, this);
                    }
                    else
                    {
                        listAdItem[i].SetItem(moreGameData, spriteCoin, this);
                    }
                }
                else
                {
                    listAdItem[i].gameObject.SetActive(false);
                }
            }

            if (onMoreGameLoaded != null)
            {
                onMoreGameLoaded();
            }
        }

        /// <summary>
        /// The sandbox flag on ServiceAuthenController decides which host is used; hostAddress is
        /// set once, on the first LoadAd.
        /// </summary>
        private void GetHostAddress()
        {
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
        /// Polls every 0.5 s for at most 15 s, about 30 checks, until an access token exists.
        /// Without a token it clears isAdLoading and reports failure.
        /// </summary>
        private IEnumerator GetAd(int offset, int limit)
        {
            float timeout = 15;
            while (timeout > 0 && (string.IsNullOrEmpty(ServiceAuthenController.Instance.GetCurrentAccessToken())))
            {
                timeout -= 0.5f;
                yield return new WaitForSeconds(0.5f);
            }

            string serviceToken = ServiceAuthenController.Instance.GetCurrentAccessToken();
            if (string.IsNullOrEmpty(serviceToken))
            {
                isAdLoading = false;
                if (onMoreGameFailedToLoad != null)
                {
                    onMoreGameFailedToLoad(0, "No access token", null);
                }
            }
            else
            {
                GetAd(serviceToken, offset, limit);
            }
        }

        /// <summary>
        /// For example, offset 0 and limit 5 produce
        /// "/moregames/get?orientation=…&amp;os=…&amp;limit=5" on the chosen host.
        /// </summary>
        private void GetAd(string serviceToken, int offset, int limit)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(this.hostAddress);
                sb.Append(pathGetMoreGame);
                sb.Append("?orientation=" + AdHelper.GetOrientation());
                sb.Append("&os=" + AdHelper.GetOS());
                if (offset != 0)
                {
                    sb.Append("&offset=" + offset);
                }
                if (limit != 0)
                {
                    sb.Append("&limit=" + limit);
                }
                this.isAdLoading = true;
                var request = new HTTPRequest(new Uri(sb.ToString()), HTTPMethods.Get, GetAdCallback);
                request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
                request.AddHeader("X-Auth-Device-Id", AdHelper.GetDeviceId());
                request.AddHeader("X-Auth-Token", serviceToken);
                request.Send();
            }
            catch (Exception e)
            {
                Debug.Log("Exception " + e);
            }
        }

        /// <summary>
        /// Clears isAdLoading first so that every branch leaves loading finished. Only a successful
        /// reply with error 0 is written to the PlayerPrefs cache before being applied. A null
        /// response is reported with code 504. A 401 triggers a forced token refresh before the
        /// failure is reported.
        /// </summary>
        private void GetAdCallback(HTTPRequest req, HTTPResponse resp)
        {
            this.isAdLoading = false;
            if (resp == null)
            {
                this.ResetAd();
                if (this.onMoreGameFailedToLoad != null)
                {
                    this.onMoreGameFailedToLoad(504, "Reponse NULL or Cannot connect to server", null);
                }
            }
            else if (resp.IsSuccess)
            {
                if (string.IsNullOrEmpty(resp.DataAsText))
                {
                    this.ResetAd();
                    if (this.onMoreGameFailedToLoad != null)
                    {
                        this.onMoreGameFailedToLoad(0, "Response empty = No Ads", null);
                    }
                }
                else
                {
                    AdResponse<MoreGameResponse> responseData =
                        JsonConvert.DeserializeObject<AdResponse<MoreGameResponse>>(resp.DataAsText);

                    // Returns without caching, so an error reply never replaces a stored response.
                    if (responseData.error > 0)
                    {
                        if (onMoreGameFailedToLoad != null)
                        {
                            onMoreGameFailedToLoad(responseData.error, "error = " + responseData.error, string.Empty);
                        }

                        return;
                    }

                    PlayerPrefs.SetString(MOREGAME_CACHE_TIME, System.DateTime.UtcNow.ToString());
                    PlayerPrefs.SetString(MOREGAME_CACHE, resp.DataAsText);

                    MoreGameResponse response = responseData.content;
                    TakeAdData(response);
                }
            }
            else
            {
                this.ResetAd();
                if (resp.StatusCode == ServiceAuthentication.Constants.HTTP_UNAUTHORIZED)
                {
                    ServiceAuthenController.Instance.GetAccessToken(true);
                }
                if (this.onMoreGameFailedToLoad != null)
                {
                    this.onMoreGameFailedToLoad(resp.StatusCode, resp.Message, resp.DataAsText);
                }
            }
        }
    }
}
