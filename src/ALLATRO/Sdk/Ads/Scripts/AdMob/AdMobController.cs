/*
 * Drives interstitial, rewarded-video and banner ads through Google Mobile Ads, using the unit set
 * for the running platform, and forwards their events to AdManager.Instance's listeners. Both Show
 * methods first store the reward in lastRewardValue. They show an ad only if one is already
 * loaded; otherwise they just start a load, and a later call has to show it. A closed interstitial
 * pays that reward and then loads the next one. The rewarded video object is shared, so its events
 * are passed on only while isShowingRewarded is set.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

namespace ALLATRO.Sdk.Ads.Scripts.AdMob
{
    // AdMob source of AdManager; its events go to AdManager's listeners.
    public class AdMobController : MonoBehaviour
    {
        public AdMobUnit androidUnit, iosUnit;
        private InterstitialAd interstitial;
        private BannerView bannerView;
        private bool isBannerLoaded, isBannerShown;
        private UnityAction<AdEnums.BannerResponse> bannerCallback;
        // The video object is shared with GoogleMobileAdsDemoScript: forward only while this shows it.
        private bool isShowingRewarded;
        private int lastRewardValue;

        private AdMobUnit Unit
        {
            // Only iPhone builds use iosUnit; every other platform, the editor included, uses
            // androidUnit.
            get { return Application.platform == RuntimePlatform.IPhonePlayer ? iosUnit : androidUnit; }
        }

        private void Start()
        {
            // These handlers are attached once, here. The reward amount they send is
            // lastRewardValue, not the ad's own amount.
            RewardBasedVideoAd video = RewardBasedVideoAd.Instance;
            video.OnAdOpening += (sender, args) => { if (isShowingRewarded) AdManager.Instance.onAdInterstitialOpening?.Invoke(); };
            video.OnAdRewarded += (sender, args) => { if (isShowingRewarded) AdManager.Instance.onAdInterstitialReward?.Invoke(lastRewardValue); };
            video.OnAdClosed += (sender, args) =>
            {
                if (isShowingRewarded)
                {
                    // The flag is cleared on close, so later events from the other user of the
                    // video object are not forwarded.
                    isShowingRewarded = false;
                    AdManager.Instance.onAdInterstitialClosed?.Invoke();
                }
            };
        }

        public bool IsInitInterstitial()
        {
            return interstitial != null && interstitial.IsLoaded();
        }

        public void RequestInterstitial()
        {
            // Each call makes a new InterstitialAd with its own handlers, and the field then
            // refers only to that object.
            interstitial = new InterstitialAd(Unit.interstitialAdUnit);
            interstitial.OnAdLoaded += (sender, args) => AdManager.Instance.onAdInterstitialLoaded?.Invoke();
            interstitial.OnAdFailedToLoad += (sender, args) => AdManager.Instance.onAdInterstitialFailedToLoad?.Invoke(args.Message);
            interstitial.OnAdOpening += (sender, args) => AdManager.Instance.onAdInterstitialOpening?.Invoke();
            interstitial.OnAdLeavingApplication += (sender, args) => AdManager.Instance.onAdInterstitialLeavingApplication?.Invoke();
            interstitial.OnAdClosed += (sender, args) =>
            {
                // The placement's reward is paid when the interstitial closes, then the next one loads.
                if (lastRewardValue > 0) AdManager.Instance.onAdInterstitialReward?.Invoke(lastRewardValue);
                AdManager.Instance.onAdInterstitialClosed?.Invoke();
                RequestInterstitial();
            };
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }

        public bool IsRewardedAdsLoaded()
        {
            return RewardBasedVideoAd.Instance.IsLoaded();
        }

        public void RequestRewardBasedVideo()
        {
            RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), Unit.rewardedAdUnit);
        }

        public void ShowInterstitialAd(int rewards)
        {
            lastRewardValue = rewards;
            if (IsInitInterstitial()) interstitial.Show();
            else RequestInterstitial();
        }

        public void ShowRewardedVideoAd(int rewards)
        {
            lastRewardValue = rewards;
            if (IsRewardedAdsLoaded())
            {
                isShowingRewarded = true;
                RewardBasedVideoAd.Instance.Show();
            }
            else RequestRewardBasedVideo();
        }

        // The banner is made and loaded on first use; the callback hears whether it loaded.
        public void ShowBanerAd(UnityAction<AdEnums.BannerResponse> callbackEvent)
        {
            // Only the latest callback hears load results, including the result of a load that an
            // earlier call started.
            bannerCallback = callbackEvent;
            isBannerShown = true;
            if (bannerView == null)
            {
                bannerView = new BannerView(Unit.bannerAdUnit, AdSize.SmartBanner, AdPosition.Top);
                bannerView.OnAdLoaded += (sender, args) =>
                {
                    isBannerLoaded = true;
                    bannerCallback?.Invoke(AdEnums.BannerResponse.LOADED);
                };
                bannerView.OnAdFailedToLoad += (sender, args) => bannerCallback?.Invoke(AdEnums.BannerResponse.FAILED);
                bannerView.LoadAd(new AdRequest.Builder().Build());
            }
            else
            {
                bannerView.Show();
                // A banner that has already loaded reports LOADED at once; one that is still
                // loading reports when OnAdLoaded fires.
                if (isBannerLoaded) bannerCallback?.Invoke(AdEnums.BannerResponse.LOADED);
            }
        }

        public void HideBannerAd()
        {
            isBannerShown = false;
            if (bannerView != null) bannerView.Hide();
        }

        public int GetBannerAdsHeight()
        {
            // Returns 0 while the banner is hidden or has not loaded.
            return isBannerLoaded && isBannerShown ? (int)bannerView.GetHeightInPixels() : 0;
        }
    }
}
