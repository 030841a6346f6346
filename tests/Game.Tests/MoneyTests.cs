/*
 * Drives the store, VIP, rewarded video, banner and interstitial ads and the more-games panel
 * through the booted game, with HTTP answered by one local server started for the whole class.
 * Tests press buttons by name, step engine frames and then read UI text, PlayerPrefs, the engine
 * log and the requests the server recorded. Until waits on real time because replies come from the
 * server's own thread. Wealth reduces every currency, the VIP level, both ad-removal flags and the
 * plane locks to one string, so a test can prove that a run of calls changed none of them.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using ALLATRO.Sdk.Ads.Scripts;
using ALLATRO.Sdk.Ads.Scripts.MoreGame;
using ALLATRO.Sdk.ServiceAuthentication;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Auth = ALLATRO.Sdk.ServiceAuthentication.Constants;

// Store, VIP, rewarded video, banner/interstitial and the in-house ads SDK (J22–J26); HTTP goes to the server stand-in.
public class MoneyTests
{
	/// <summary>
	/// One server instance serves every test in the class, so its recorded Requests, AdLogs and
	/// Tokens build up across tests; the cache test therefore counts new hits against a baseline it
	/// reads first.
	/// </summary>
	static readonly GameServer server = GameServer.StartLocal();

	/// <summary>
	/// xUnit builds a new instance per test, so this runs before each test and points the game's
	/// HTTP calls at the local server.
	/// </summary>
	public MoneyTests() => Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);

	// Steps frames until the condition holds (HTTP replies arrive in real time).
	static void Until(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		// The condition is checked before every frame, and waiting stops after 15 seconds of
		// wall-clock time; the 2 ms sleep gives the server thread time to answer between frames.
		while (!done() && sw.Elapsed.TotalSeconds < 15) { Engine.Step(); Thread.Sleep(2); }
		// Checked once more after the loop, so a condition that never comes true fails the test
		// instead of hanging it.
		Assert.True(done());
	}

	/// <summary>
	/// Counts whole-line matches only, unlike World.Logged, which matches substrings.
	/// </summary>
	static int Count(string line) => Engine.Logs.Count(l => l == line);
	/// <summary>
	/// Takes the most recent banner line, so it reports the banner's current state; Last throws if
	/// neither line was ever logged.
	/// </summary>
	static string LastBanner() => Engine.Logs.Last(l => l == "Banner shown" || l == "Banner hidden");
	/// <summary>
	/// Plane locks for indices 0 to 11 are concatenated with no separator after the comma-joined
	/// values, so any single change alters the string.
	/// </summary>
	static string Wealth() => string.Join(",", Constants.GetGold(), Constants.GetCrystal(), Constants.GetEnergy(), Constants.GetRocket(),
		VipController.instance.GetVip(), DataSocial.instance.GetIsRemoveAds(), AdmobController.instance.isAdsPurchased,
		string.Concat(Enumerable.Range(0, 12).Select(Constants.GetLockPlane)));

	[Fact]
	public void J22_StorePricesShown_UnpaidPurchaseGrantsNothing()
	{
		World.Boot();
		Assert.Equal("$1.99", World.Text("costBuyThunder"));
		World.Click("itemShop");
		Assert.Equal("$1.99", World.Text("buyCrystal1"));
		World.Click("BuyCrystal1");
		// Two frames give the store time to return the failure callback.
		Engine.Step(2);
		Assert.True(World.Logged("OnPurchaseFailed: FAIL. Product: 'com.zenvirio.galaxy.crystal1', PurchaseFailureReason: UserCancelled"));
		Assert.Equal("0", World.Text("txtCrystal"));
		MenuEventListener.instance.RestorePurchase();
		Assert.True(World.Logged("RestorePurchases FAIL. Not supported on this platform. Current = Android"));
	}

	[Fact]
	public void J22_EveryPaidProductIsRefusedAtTheReceiptCheck()
	{
		World.Boot();
		string before = Wealth();
		// From here the purchase hooks report payment, so each purchase gets as far as receipt
		// validation.
		UnityPurchasing.TestPaid = true;
		// Every public method whose name starts with "Buy" is called with no arguments. A new Buy
		// method would change the count of 24, and one with parameters would make Invoke throw.
		foreach (MethodInfo buy in typeof(InAppPurchaseController).GetMethods().Where(m => m.Name.StartsWith("Buy")))
			buy.Invoke(InAppPurchaseController.instance, null);
		Engine.Step(2);
		// 24 purchases started and 24 receipts refused, one refusal per purchase.
		Assert.Equal(24, UnityPurchasing.TestPurchases.Count);
		Assert.Equal(24, Count("Invalid receipt, not unlocking content"));
		Assert.Equal(before, Wealth());
	}

	[Fact]
	public void J23_NoVipAtStart_BuyingVipEndsAtTheReceiptCheck()
	{
		World.Boot();
		VipController vip = VipController.instance;
		Assert.Equal(0, vip.GetVip());
		Assert.Equal(1, vip.x2Gold);
		UnityPurchasing.TestPaid = true;
		World.Click("itemShop");
		World.Click("btnBuyVip");
		Engine.Step(2);
		Assert.Contains("com.zenvirio.galaxy.vip", UnityPurchasing.TestPurchases);
		Assert.True(World.Logged("Invalid receipt, not unlocking content"));
		Assert.Equal(0, PlayerPrefs.GetInt("vipGalaxy"));
		// The buy button stays visible because VIP was never granted.
		Assert.True(World.Find("btnBuyVip").activeSelf);
	}

	[Fact]
	public void J23_VipLastsThirtyDays()
	{
		foreach (int days in new[] { 10, 31 })
		{
			// Reset comes before the prefs are written and Scenes.Start follows, because Boot
			// would run Reset and wipe them.
			World.Reset();
			PlayerPrefs.SetInt("vipGalaxy", 1);
			// The VIP start time is moved back in milliseconds at 86,400,000 per day; for 10 days
			// that is 864,000,000 ms.
			PlayerPrefs.SetFloat("vipTime", DateTimeUtil.GetNistTimeInMilliseconds() - days * 86400000f);
			Scenes.Start(4);
			VipController vip = VipController.instance;
			// At 10 days VIP is 1, x2Gold 2 and the card shows; at 31 days they are 0, 1 and
			// hidden.
			Assert.Equal(days < 30 ? 1 : 0, vip.GetVip());
			Assert.Equal(days < 30 ? 2 : 1, vip.x2Gold);
			Assert.Equal(days < 30, World.Find("vipCard").activeSelf);
		}
	}

	[Fact]
	public void J24_RewardedVideoForEnergy_PopupAndDiscount()
	{
		World.Boot();
		Assert.False(World.Find("reduce10Percent").activeSelf);
		World.Click("energyBtn");
		World.Click("btnVideo");
		// Lets 1.5 seconds of engine time pass so the video can finish and pay its reward.
		Engine.Run(1.5f);
		// Energy goes from 100 to 105 with the 5-energy reward.
		Assert.Equal("105", World.Text("txtEnergy"));
		Assert.Equal("5 energies received !", World.Text("txtNotiLock"));
		Assert.True(World.Find("popupNotiLock").activeSelf);
		Assert.True(World.Find("reduce10Percent").activeSelf);
	}

	[Fact]
	public void J24_RewardFollowsTheTopTab()
	{
		World.Boot();
		World.Click("coinBtn");
		World.Click("btnVideo");
		Engine.Run(1.5f);
		Assert.Equal("100 gold received !", World.Text("txtNotiLock"));
		// Reward amount and tab are set directly, so the next video pays 7 energy.
		SocialController.instance.energyEnough = 7;
		Constants.TypeTabTop = RewardedAdsType.ENERGY_ENOUGH;
		// The first video was used up, so the test waits for the next rewarded ad to load before
		// clicking.
		Until(Singleton<GoogleMobileAdsDemoScript>.Instance.rewardedAds.IsLoaded);
		int energy = Constants.GetEnergy();
		SocialController.instance.ClickBuyVideo();
		Engine.Run(1.5f);
		Assert.Equal("Receive 7 energies successful!", World.Text("txtContent"));
		Assert.Equal(energy + 7, Constants.GetEnergy());
		// Gold still holds only the first video's 100, so the second reward went to energy alone.
		Assert.Equal(100, Constants.GetGold());
	}

	[Fact]
	public void J24_VideoLoadsWithoutAGoldUnit()
	{
		World.Reset();
		Engine.LoadScene(Scenes.Boot);
		GoogleMobileAdsDemoScript ads = Singleton<GoogleMobileAdsDemoScript>.Instance;
		// Every GOLD entry is removed right after the scene loads, before the four seconds in
		// which loading runs.
		ads.adsInfoList.RemoveAll(a => a.type == RewardedAdsType.GOLD);
		Engine.Run(4);
		Until(ads.rewardedAds.IsLoaded);
	}

	[Fact]
	public void J25_BannerShownAndHidden_InterstitialOnVisitsTwoAndSix()
	{
		World.Boot();
		Assert.Equal("Banner shown", LastBanner());
		World.Click("ShareButton");
		World.Click("btnCapture");
		// Opening the screenshot-share panel hides the banner.
		Engine.Step(3);
		Assert.True(World.Find("panelShareShootScreen").activeSelf);
		Assert.Equal("Banner hidden", LastBanner());
		string shown = "";
		// Boot counts as visit 1, so the loop covers Lobby visits 2 to 6 and appends each visit
		// number on which the interstitial count grew; "26" means visits 2 and 6 only.
		for (int visit = 2; visit <= 6; visit++)
		{
			int before = Count("Interstitial shown");
			Engine.LoadScene("Lobby");
			Engine.Step(5);
			if (Count("Interstitial shown") > before) shown += visit;
		}
		Assert.Equal("26", shown);
	}

	[Fact]
	public void J25_RemovedAdsStayRemovedAfterARestart()
	{
		World.Reset();
		// Writing the flag before the game starts stands for an earlier ad-removal purchase.
		PlayerPrefs.SetInt("IsRemoveAds", 1);
		Scenes.Start(4);
		Engine.LoadScene("Lobby");
		Engine.Step(5);
		World.CloseOffer();
		World.Click("itemShop");
		Assert.True(AdmobController.instance.isAdsPurchased);
		Assert.False(World.Logged("Banner shown") || World.Logged("Interstitial shown"));
		Assert.False(World.Find("btnRemoveAds").activeSelf);
	}

	[Fact]
	public void J26_MoreGamesFromServer_FirstClickPaid()
	{
		World.Boot();
		MoreGameController more = World.Find("MoreGameController").GetComponent<MoreGameController>();
		int paid = 0;
		// Every paid reward adds its amount to paid.
		more.onMoreGameReward = r => paid += r;
		more.LoadAd();
		Until(more.IsAdLoaded);
		Assert.True(more.ShowAd());
		MoreGameItem first = more.listAdItem[0];
		Assert.Equal("Zombie Arena", first.txtName.text);
		Assert.Equal("+100", first.textButton.text);
		Assert.Equal("INSTALL", more.listAdItem[1].textButton.text);
		// The fourth slot stays hidden.
		Assert.False(more.listAdItem[3].gameObject.activeSelf);
		// Both icon and background must download before the click.
		Until(() => first.imageIcon.sprite != null && first.imageBackground.sprite != null);
		World.Click("btPlay1");
		// The first click pays 100 and opens the game's store page.
		Assert.Equal(100, paid);
		Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game1", Engine.OpenedUrls);
		Engine.Run(1);
		Assert.False(more.panelAd.activeSelf);
		more.ShowAd();
		Assert.Equal("INSTALL", first.textButton.text);
		World.Click("btPlay1");
		Assert.Equal(100, paid);
		// The server records one get-game1 hit per click, two in all.
		Until(() => server.AdLogs.Count(l => l.Contains("get-game1")) == 2);
	}

	[Fact]
	public void J26_TokenAndMoreGamesCacheExpire()
	{
		World.Boot();
		ServiceAuthenController auth = ServiceAuthenController.Instance;
		string token = "", renewed = "";
		// The token is captured inside the lambda, which polls until it is non-empty.
		Until(() => (token = auth.GetCurrentAccessToken()) != "");
		DateTime expiry = Convert.ToDateTime(PlayerPrefs.GetString(Auth.SERVICE_AUTHENTICATION_EXPIRE_IN));
		// A new token expires about twelve hours ahead; the range 11.9 to 12 allows for time spent
		// since it was issued.
		Assert.InRange((expiry - DateTime.Now).TotalHours, 11.9, 12);
		// Setting the stored expiry one minute in the past forces a renewal on the next request.
		PlayerPrefs.SetString(Auth.SERVICE_AUTHENTICATION_EXPIRE_IN, DateTime.Now.AddMinutes(-1).ToString());
		Until(() => (renewed = auth.GetCurrentAccessToken()) != "");
		Assert.NotEqual(token, renewed);

		MoreGameController more = World.Find("MoreGameController").GetComponent<MoreGameController>();
		// Locked because the server thread adds to Requests while the test reads it.
		int Hits() { lock (server.Requests) return server.Requests.Count(r => r.Contains("/moregames/get")); }
		int hits = Hits();
		more.LoadAd();
		Until(more.IsAdLoaded);
		more.LoadAd();
		Engine.Run(1);
		// The second load inside the cache period reuses the cached list, so only one request is
		// added.
		Assert.Equal(hits + 1, Hits());
		int loads = 0;
		more.onMoreGameLoaded = () => loads++;
		// A cache time 16 minutes old makes the next load fetch again, adding one hit and one
		// loaded event.
		PlayerPrefs.SetString("sdk_ads_moregame_cache_time", DateTime.UtcNow.AddMinutes(-16).ToString());
		more.LoadAd();
		Until(() => Hits() == hits + 2);
		Until(() => loads == 1);

		// The server ends the token before the game's clock does: the refused load renews it.
		lock (server.Tokens) server.Tokens[renewed] = DateTime.UtcNow.AddMinutes(-1);
		// The server refuses the expired token, and the test expects the game to obtain a new one;
		// the load after that succeeds, giving the second loaded event.
		more.LoadAd(true);
		Until(() => auth.GetCurrentAccessToken() != renewed);
		more.LoadAd(true);
		Until(() => loads == 2);
	}

	[Fact]
	public void J26_AdManagerRoutesByAdType_MenuGetsRewardsAndBanner()
	{
		World.Boot();
		AdManager ads = AdManager.Instance;
		int loaded = 0, energy = Constants.GetEnergy();
		// Indexed by ad id, with index 0 unused: ids 1 and 2 pay 0 and ids 3 to 6 pay 30, 40, 50
		// and 60; for id 3 the coin text must show coins + 30.
		int[] paid = { 0, 0, 50, 30, 40, 50, 60 };
		ads.onAdInterstitialLoaded += () => loaded++;
		Constants.TypeTabTop = RewardedAdsType.ENERGY;
		for (int id = 1; id <= 6; id++)
		{
			int coins = Constants.GetGold(), before = loaded;
			ads.LoadInterstitialAd(id);
			Until(() => loaded > before);
			Until(() => ads.IsInterstitialAdLoaded(id));
			Assert.True(ads.ShowInterstitialAd(id));
			Engine.Step(5);
			// Ids 1 and 2 hide the banner and wait for a click (close, or open the smaller ad);
			// the other ids end on their own within five frames.
			if (id <= 2)
			{
				Assert.Equal("Banner hidden", LastBanner());
				World.Click(id == 1 ? "CloseFullAd" : "OpenNotFullAd");
			}
			Assert.Equal("Banner shown", LastBanner());
			Assert.Equal((coins + paid[id]).ToString(), World.Text("txtCoin"));
		}
		Assert.Equal(energy, Constants.GetEnergy());
	}

	[Fact]
	public void J26_UnityAdsStartOnceTheNetworkIsBack_ShowAnswersItsCaller()
	{
		Func<GameServer.Call, GameServer.Reply> page = server.Routes["/"];
		// The root route answers 503 only while the game boots; finally puts it back even if Boot
		// throws.
		server.Routes["/"] = c => GameServer.Json(new { error = 503 }, 503);
		try { World.Boot(); }
		finally { server.Routes["/"] = page; }
		AdManager ads = AdManager.Instance;
		// Network is back now, so loading ad 4 succeeds, and Show must report true through its
		// callback.
		ads.LoadInterstitialAd(4);
		Until(() => ads.IsInterstitialAdLoaded(4));
		bool? shown = null;
		ads.unityAds.Show(false, 0, ok => shown = ok);
		Until(() => shown != null);
		Assert.True(shown);
	}
}
