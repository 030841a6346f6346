/*
 * Loads and shows AdMob rewarded videos and turns a completed view into currency, spins or
 * unlocks. On Start the script takes the shared RewardBasedVideoAd, attaches its handlers and
 * requests the ENERGY unit, whose ids come from the AdsInfo list. Update re-requests ENERGY every
 * ten seconds while nothing is loaded, and the open and close handlers request the next unit for
 * the current scene. ShowRewardBasedVideo plays whatever is loaded and sets isShowingVideo, which
 * the reward and close handlers require before acting. The reward handler picks the grant from
 * Constants.TypeTabTop and starts a coroutine that shows the matching message one second later,
 * while banner and interstitial setup sits alongside with handlers that only log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds;
using GoogleMobileAds.Api;
/// <summary>
/// One entry of adsInfoList, pairing a rewarded type with its Android and iOS unit ids.
/// </summary>
[Serializable]
public class AdsInfo
{
    public RewardedAdsType type;
    public string androidId;
	public string iOSId;
}

/// <summary>
/// Start stores this component in the static field, so the field points at whichever instance
/// started last; Click has no body.
/// </summary>
public class ButtonTest : MonoBehaviour
{
	public static ButtonTest instance;
	public UnityEngine.UI.Text txtTest;
	void Start()
	{
		instance = this;
	}
	public void Click()
	{
		
	}
}
/// <summary>
/// Its rewarded flow starts in Start, is kept loaded by Update and the open and close handlers, and
/// ends in the reward handler and its delayed popup coroutine.
/// </summary>
public class GoogleMobileAdsDemoScript : Singleton<GoogleMobileAdsDemoScript>
{
	/// <summary>
	/// Per-type unit ids read by GetAdsInfo; a type missing from this list can never be loaded.
	/// </summary>
	public List<AdsInfo> adsInfoList;
	
	public Dictionary<RewardedAdsType,RewardBasedVideoAd> rewardedAdsList;
	/// <summary>
	/// Assigned RewardBasedVideoAd.Instance in Start; every request and show in this class passes
	/// this one object, whatever the RewardedAdsType.
	/// </summary>
	public RewardBasedVideoAd rewardedAds;
	private BannerView bannerView;
	private InterstitialAd interstitial;
	RewardedAdsType curAdsType;
	// Set while this script's video plays: AdManager's AdMob videos play on the same shared object.
	bool isShowingVideo;
    /// <summary>
    /// Can only be set from outside; no getter is exposed.
    /// </summary>
    private static string outputMessage = string.Empty;
	public static string OutputMessage {
		set { outputMessage = value; }
	}

	/// <summary>
	/// Handlers are attached before the first LoadAd so the callbacks of that first ENERGY request
	/// reach them.
	/// </summary>
	void Start ()
	{
		// Get singleton reward based video ad reference.
		rewardedAds = RewardBasedVideoAd.Instance;
		rewardedAds.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardedAds.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardedAds.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardedAds.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardedAds.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardedAds.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardedAds.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        RequestRewardBasedVideo(rewardedAds,RewardedAdsType.ENERGY);
	}
    float deltaTime;
    /// <summary>
    /// Seconds between reload checks in Update.
    /// </summary>
    const float RELOAD_REWARDED_ADS_TIME = 10;
    float time = 0;
    void Update()
    {
        // Frame time accumulates and the counter is set back to 0 rather than reduced by 10, so an
        // overshoot is dropped: reaching 10.02 seconds runs CheckReloadAds and restarts counting
        // from 0.
        time += Time.deltaTime;
        if (time >= RELOAD_REWARDED_ADS_TIME)
        {
            time = 0;
            CheckReloadAds();
        }
    }

    /// <summary>
    /// Builds a smart banner anchored at the top of the screen, wires the logging handlers below
    /// and starts a load with a default request.
    /// </summary>
    private void RequestBanner() 
	{
		string adUnitId = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";

		// Create a banner at the top of the screen.
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);
		// Register for ad events.
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd (createAdRequest ());
	}

	/// <summary>
	/// ShowInterstitial needs this to have run first, because interstitial stays null until it is
	/// created here.
	/// </summary>
	private void RequestInterstitial () 
	{
		string adUnitId = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";

		// Create an interstitial.
		interstitial = new InterstitialAd (adUnitId);

		// Register for ad events.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}

	// Returns an ad request.
	private AdRequest createAdRequest()
	{
        // A request with no extra settings, shared by the banner, interstitial and rewarded loads.
        return new AdRequest.Builder().Build();

	}
	public void RequestAdsSaveMe()
	{
		// Loads into the shared object, so it replaces the unit that ShowRewardBasedVideo would
		// otherwise play.
		RequestRewardBasedVideo(rewardedAds,RewardedAdsType.SAVEME);
    }	
    /// <summary>
    /// Loads into the given ad object the unit id of the type asked for this platform, trimmed so
    /// pasted whitespace does not break the id.
    /// </summary>
    public void RequestRewardBasedVideo(RewardBasedVideoAd rewardVideoAds,RewardedAdsType adsType)
	{
		AdsInfo adsInfo = GetAdsInfo(adsType);
		// A type with no entry is skipped: nothing is loaded and no load callback follows.
		if(adsInfo != null)
		{
			// Every platform other than the iPhone player, the editor included, uses the Android
			// id.
			string adUnitId = (Application.platform == RuntimePlatform.IPhonePlayer ? adsInfo.iOSId : adsInfo.androidId).Trim();
			rewardVideoAds.LoadAd(createAdRequest(), adUnitId);
		}
    }
	
	/// <summary>
	/// Shows only when loaded; otherwise it just logs and requests nothing.
	/// </summary>
	private void ShowInterstitial()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else
		{
			MonoBehaviour.print("Interstitial is not ready yet.");
		}
	}
	/// <summary>
	/// List.Find returns the first matching entry, so a duplicated type uses its earliest entry,
	/// and null when no entry matches.
	/// </summary>
	AdsInfo GetAdsInfo(RewardedAdsType adsType)
	{		
		return adsInfoList.Find(delegate (AdsInfo x)
        {
            return x.type == adsType;
        });
	}
	/// <summary>
	/// Plays whatever unit is loaded, regardless of Constants.TypeTabTop, and hides the recommend
	/// video button. When nothing is loaded, the menu's watch-video mode gets a repair message and
	/// the SKIP_UPGRADE tab a loading dialog; in every other case the call does nothing.
	/// </summary>
	public void ShowRewardBasedVideo()
	{
		if (rewardedAds.IsLoaded())
		{
			rewardedAds.Show();
			isShowingVideo = true;
			RecommendControl.instance.ShowVideoButton(false);
		}
		else if (MenuEventListener.instance != null && MenuEventListener.instance.isWatchVideo)
		{
			UIListItem.instance.popupSuccess.SetActive(true);
			UIListItem.instance.txtSuccessContent.text = "Spaceship is repairing ! Come back later";
		}
		else if (Constants.TypeTabTop == RewardedAdsType.SKIP_UPGRADE)
		{
			DialogSocial.instance.ShowDialog("Video Ad is Loading... ");
		}
	}

	#region Banner callback handlers

	/// <summary>
	/// Banner callbacks only log.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}

	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}

	#endregion

	#region Interstitial callback handlers

	/// <summary>
	/// Interstitial callbacks only log; nothing reloads after a close.
	/// </summary>
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}

	#endregion

	#region RewardBasedVideo callback handlers

	/// <summary>
	/// Load results are not handled here; the Update timer re-requests ENERGY while nothing is
	/// loaded.
	/// </summary>
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
	}

	/// <summary>
	/// The next video is requested as soon as one opens: SAVEME when the gameplay listener exists,
	/// and SPACE or ENERGY in the menu depending on isWatchVideo. Unlike the close and reward
	/// handlers, this one has no isShowingVideo check, so it also runs for videos that other code
	/// shows on the shared object.
	/// </summary>
	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		if (GamePlayEventListener.instance != null)
			RequestRewardBasedVideo(rewardedAds,RewardedAdsType.SAVEME);
        if (MenuEventListener.instance != null)
        {
            if (MenuEventListener.instance.isWatchVideo)
                RequestRewardBasedVideo(rewardedAds,RewardedAdsType.SPACE);
            else
                RequestRewardBasedVideo(rewardedAds,RewardedAdsType.ENERGY);
        }
			
			
    }
	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		
	}
	/// <summary>
	/// A closed video that this script showed sets the 10 percent reduction flag, whether or not a
	/// reward was granted. In the menu, the shown cost is refreshed after the flag is set.
	/// </summary>
	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		// Returns early for videos this script did not show; clearing the flag afterwards makes a
		// second close for the same show return early too.
		if (!isShowingVideo) return;
		isShowingVideo = false;
		if (GamePlayEventListener.instance != null)
			RequestRewardBasedVideo(rewardedAds,RewardedAdsType.SAVEME);
		Constants.isReduce10Percent = true;
		if (MenuEventListener.instance != null)
		{
			UIListItem.instance.ShowReduce10();
			UIListItem.instance.SetCost();
			if (MenuEventListener.instance.isWatchVideo)
				RequestRewardBasedVideo(rewardedAds,RewardedAdsType.SPACE);
			else
				RequestRewardBasedVideo(rewardedAds,RewardedAdsType.ENERGY);
		}
	}
	/// <summary>
	/// The reward follows the currently selected tab (Constants.TypeTabTop), not the type or amount
	/// reported by the ad network.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
        // The flag is not cleared here but in HandleRewardBasedVideoClosed, so the close that
        // follows a reward still runs.
        if (!isShowingVideo) return;
        // The coroutine reads Constants.TypeTabTop again one second later, so its message follows
        // the tab selected at that moment.
        StartCoroutine(ShowRewardedPopUp());
        // SPACE is granted only in the menu's watch-video mode; the SPACE tab outside it matches
        // no branch and grants nothing, and so does SKIP_UPGRADE, whose effect happens only in the
        // coroutine.
        if (MenuEventListener.instance != null && MenuEventListener.instance.isWatchVideo && Constants.TypeTabTop == RewardedAdsType.SPACE)
        {
            Constants.SetLockPlane(1, 1);
        }
        else if (Constants.TypeTabTop == RewardedAdsType.SPIN)
        {
            // Increments the in-memory count, persists it through SetCountSpin, then refreshes the
            // wheel text.
            Constants.countSpin++;
            Constants.SetCountSpin(Constants.countSpin);
            SpinWheel.instance.UpdateText();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.ENERGY)
        {
            // The fixed amounts granted here (5 energy, 100 coin, 1 crystal) are the ones the
            // coroutine's messages announce.
            Constants.AddEnergy(5);
            Constants.SaveEnergy();
            MenuEventListener.instance.UpdateText();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.GOLD)
        {
            Constants.AddCoin(100);
            Constants.SaveCoin();
            MenuEventListener.instance.UpdateText();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.CRYSTAL)
        {
            Constants.AddCrystal(1);
            Constants.SaveCrystal();
            MenuEventListener.instance.UpdateText();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.ENERGY_ENOUGH)
        {
            // The _ENOUGH types grant the amounts held by SocialController and save them without
            // refreshing any text here; the coroutine refreshes the display.
            Constants.AddEnergy(SocialController.instance.energyEnough);
            Constants.SaveEnergy();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.GOLD_ENOUGH)
        {
            Constants.AddCoin(SocialController.instance.goldEnough);
            Constants.SaveCoin();
        }
        else if (Constants.TypeTabTop == RewardedAdsType.CRYSTAL_ENOUGH)
        {
            Constants.AddCrystal(SocialController.instance.crystalEnough);
            Constants.SaveCrystal();
        }
    }
    /// <summary>
    /// Shows feedback for the tab selected when it resumes; a tab with no branch gets no message.
    /// </summary>
    IEnumerator ShowRewardedPopUp()
    {
        // WaitForSeconds counts scaled time, so while timeScale is 0 this wait does not finish
        // until time runs again.
        yield return new WaitForSeconds(1f);
        if (MenuEventListener.instance != null && MenuEventListener.instance.isWatchVideo && Constants.TypeTabTop == RewardedAdsType.SPACE)
        {
            MenuEventListener.instance.CheckActive();
            MenuEventListener.instance.txtNotiLock.text = "Unlock successful !";
            MenuEventListener.instance.txtNotiLock.color = new Color(247f, 255f, 0, 1);
            MenuEventListener.instance.popupNotiLock.SetActive(true);
        }
        else if(Constants.TypeTabTop == RewardedAdsType.ENERGY)
        {
            MenuEventListener.instance.txtNotiLock.text = "5 energies received !";
            MenuEventListener.instance.txtNotiLock.color = new Color(247f, 255f, 0, 1);
            MenuEventListener.instance.popupNotiLock.SetActive(true);
        }
        else if(Constants.TypeTabTop == RewardedAdsType.GOLD)
        {
            MenuEventListener.instance.txtNotiLock.text = "100 gold received !";
            MenuEventListener.instance.txtNotiLock.color = new Color(247f, 255f, 0, 1);
            MenuEventListener.instance.popupNotiLock.SetActive(true);
        }
        else if(Constants.TypeTabTop == RewardedAdsType.CRYSTAL)
        {
            MenuEventListener.instance.txtNotiLock.text = "1 crystal received !";
            MenuEventListener.instance.txtNotiLock.color = new Color(247f, 255f, 0, 1);
            MenuEventListener.instance.popupNotiLock.SetActive(true);
        }
        else if (Constants.TypeTabTop == RewardedAdsType.SPIN)
        {
            DialogSocial.instance.ShowDialog("1 Spin received !");
        }
        else if(Constants.TypeTabTop == RewardedAdsType.SKIP_UPGRADE)
        {
            // For SKIP_UPGRADE the upgrade completes here, one second after the reward, not in the
            // reward handler.
            UIUpgradeControl.instance.UpgradeSuccessful();
            if (MenuEventListener.instance != null)
                MenuEventListener.instance.StartCoroutine(MenuEventListener.instance.WaitHideEff());
        }
        else if(Constants.TypeTabTop == RewardedAdsType.ENERGY_ENOUGH)
        {
            if (SelectLevelControl.instance != null)
                SelectLevelControl.instance.UpdateText();

            // Shows the dialog only when timeScale is exactly 1 or a win or lose popup is active.
            if(Time.timeScale == 1 || GamePlayEventListener.instance.winPopup.activeInHierarchy || GamePlayEventListener.instance.losePopup.activeInHierarchy)
                DialogSocial.instance.ShowDialog("Receive " + SocialController.instance.energyEnough + " energies successful!");
        }
        else if (Constants.TypeTabTop == RewardedAdsType.GOLD_ENOUGH)
        {
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("Receive " + SocialController.instance.goldEnough + " gold successful!");
        }
        else if(Constants.TypeTabTop == RewardedAdsType.CRYSTAL_ENOUGH)
        {
            MenuEventListener.instance.UpdateText();
            DialogSocial.instance.ShowDialog("Receive " + SocialController.instance.crystalEnough + " crystals successful!");
        }

    }
    
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		
	}
	#endregion
	/// <summary>
	/// Only requests when nothing is loaded, and always as ENERGY: if a SAVEME or SPACE request
	/// failed, the next check loads ENERGY in its place.
	/// </summary>
	void CheckReloadAds()
	{
		if(!rewardedAds.IsLoaded())
			RequestRewardBasedVideo(rewardedAds,RewardedAdsType.ENERGY);
	}
}
