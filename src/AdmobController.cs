/*
 * Keeps one instance alive across scenes. At Start it reads the remove-ads flag once and, unless
 * ads are removed, loads an interstitial, which is loaded again after every close. The bottom
 * banner is made and loaded on the first ShowBanner call.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

// Banner and interstitial ads of the menu and game; nothing is shown once ads are removed.
public class AdmobController : MonoBehaviour
{
	public static AdmobController instance;
	public bool isAdsPurchased;
	const string BANNER_ID = "INSERT_ANDROID_BANNER_AD_UNIT_ID_HERE";
	const string INTERSTITIAL_ID = "INSERT_ANDROID_INTERSTITIAL_AD_UNIT_ID_HERE";
	BannerView bannerView;
	InterstitialAd interstitial;

	void Awake()
	{
		// Any later copy destroys its own GameObject, so the first instance stays.
		if (instance)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		isAdsPurchased = DataSocial.instance.GetIsRemoveAds() == 1;
		if (!isAdsPurchased)
		{
			RequestInterstitial();
		}
	}

	void RequestInterstitial()
	{
		interstitial = new InterstitialAd(INTERSTITIAL_ID);
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	void HandleInterstitialClosed(object sender, EventArgs args)
	{
		RequestInterstitial();
	}

	public void ShowBanner()
	{
		if (isAdsPurchased)
		{
			return;
		}
		if (bannerView == null)
		{
			bannerView = new BannerView(BANNER_ID, AdSize.SmartBanner, AdPosition.Bottom);
			bannerView.LoadAd(new AdRequest.Builder().Build());
		}
		// On the first call, Show follows LoadAd directly.
		bannerView.Show();
	}

	public void HideBanner()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}

	// Shows the interstitial on the menu visits MenuEventListener picks, if one is loaded.
	public void ShowInterBannerCount()
	{
		if (isAdsPurchased)
		{
			return;
		}
		// A loaded ad is shown. An ad that was made but is still loading leads to nothing. If no
		// ad was ever made, a load starts.
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
		}
		else if (interstitial == null)
		{
			RequestInterstitial();
		}
	}
}
