// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): loads succeed; a show raises opened, rewarded (rewarded video), closed on the next frames.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize(0, 50);
		public int Height { get; private set; }
		public AdSize(int width, int height) { Height = height; }
	}

	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; } }

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		bool loaded;
		public InterstitialAd(string adUnitId) { }
		/// <summary>
		/// Every load here succeeds a little later through StandIn.Later, so OnAdFailedToLoad is
		/// never raised, unlike the SDK, where a load can fail.
		/// </summary>
		public void LoadAd(AdRequest request) { StandIn.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Debug.Log("Interstitial shown");
			StandIn.Later(() => OnAdOpening?.Invoke(this, EventArgs.Empty), 1);
			StandIn.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty), 2);
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		readonly AdSize size;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { size = adSize; }
		/// <summary>
		/// Gives the AdSize height as passed, 50 for SmartBanner, not the measured pixel height the
		/// SDK returns for the shown banner.
		/// </summary>
		public float GetHeightInPixels() { return size.Height; }
		public void LoadAd(AdRequest request) { StandIn.Later(() => { Debug.Log("Banner loaded"); OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
		public void Show() { Debug.Log("Banner shown"); }
		public void Hide() { Debug.Log("Banner hidden"); }
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		static StandIn owner;
		public static RewardBasedVideoAd Instance { get { if (owner == null) { owner = StandIn.Runner; instance = new RewardBasedVideoAd(); } return instance; } }
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		bool loaded;
		public void LoadAd(AdRequest request, string adUnitId) { StandIn.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }); }
		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			StandIn.Later(() => { OnAdOpening?.Invoke(this, EventArgs.Empty); OnAdStarted?.Invoke(this, EventArgs.Empty); }, 1);
			StandIn.Later(() => OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 }), 2);
			StandIn.Later(() => OnAdClosed?.Invoke(this, EventArgs.Empty), 3);
		}

		internal static void Reset() { owner = null; }
	}
}
