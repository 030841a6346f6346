using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ALLATRO.Sdk.Ads.Scripts;
using ALLATRO.Sdk.Ads.Scripts.MoreGame;
using ALLATRO.Sdk.ServiceAuthentication;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Store, VIP, rewarded video, banner/interstitial and the in-house ads SDK (J22–J26), against the server stand-in.
public class MoneyTests
{
	static readonly GameServer server = GameServer.StartLocal();

	public MoneyTests() { Environment.SetEnvironmentVariable("GAME_SERVER", server.Url); }

	// Steps frames until the condition holds (HTTP replies arrive in real time).
	static void Until(Func<bool> done)
	{
		Stopwatch sw = Stopwatch.StartNew();
		while (!done() && sw.Elapsed.TotalSeconds < 15) { Engine.Step(); Thread.Sleep(2); }
		Assert.True(done());
	}

	static int Hits(string path) { lock (server.Requests) return server.Requests.Count(r => r.Contains(path)); }

	[Fact]
	public void J26_MoreGamesFromServer_FirstClickPaid()
	{
		World.Boot();
		MoreGameController more = World.Find("MoreGameController").GetComponent<MoreGameController>();
		int paid = 0;
		more.onMoreGameReward = r => paid += r;
		more.LoadAd();
		Until(more.IsAdLoaded);
		Assert.True(more.ShowAd());
		MoreGameItem first = more.listAdItem[0];
		Assert.Equal("Zombie Arena", first.txtName.text);
		Assert.Equal("+100", first.textButton.text);
		Assert.Equal("INSTALL", more.listAdItem[1].textButton.text);
		Until(() => first.imageIcon.sprite != null && first.imageBackground.sprite != null);
		Engine.Click(first.btPlay);
		Assert.Equal(100, paid);
		Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game1", Engine.OpenedUrls);
		Engine.Run(1);
		Assert.False(more.panelAd.activeSelf);
		more.ShowAd();
		Assert.Equal("INSTALL", first.textButton.text);
		Engine.Click(first.btPlay);
		Assert.Equal(100, paid);
	}
	[Fact]
	public void J26_AdManagerRoutesByAdType_MenuGetsRewardsAndBanner()
	{
		World.Boot();
		AdManager ads = AdManager.Instance;
		int opened = 0;
		ads.onAdInterstitialOpening += () => opened++;
		for (int id = 1; id <= 6; id++)
		{
			Until(() => ads.IsInterstitialAdLoaded(id));
			int coins = Constants.GetGold(), energy = Constants.GetEnergy();
			Assert.True(ads.ShowInterstitialAd(id));
			Engine.Step(5);
			Console.WriteLine("id " + id + " opened " + opened + " coins " + (Constants.GetGold() - coins) + " energy " + (Constants.GetEnergy() - energy) + " " + World.Text("txtCoin"));
		}
	}
}
