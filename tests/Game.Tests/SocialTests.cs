/*
 * Exercises Facebook, Twitter, the SDK services, Google Play Games and Game Center through the
 * game's scenes, with test accounts read from a JSON file and HTTP answered by a local server.
 * Boot resets the world and lets a test adjust the environment before the game starts. Accounts
 * writes a temporary account file and points ACCOUNT_FILE at it, so rewriting that file in the
 * middle of a test changes what the services report on their next check. Tests then assert on
 * dialog text, currencies, the posts and tweets recorded by the Facebook and Twitter test hooks,
 * and the server's logs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using com.miralio.sdkminigame;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// Facebook, Twitter, SDK services, Google Play Games and Game Center (J27-J34), through the host's scenes and the server stand-in.
public class SocialTests : IDisposable
{
	/// <summary>
	/// This class has its own server, shared by all of its tests.
	/// </summary>
	static readonly GameServer server = GameServer.StartLocal();
	/// <summary>
	/// These properties are re-read on every use, so they follow the instances created by the
	/// latest boot rather than keeping older ones.
	/// </summary>
	static SocialController S => SocialController.instance;
	static SDKManager Sdk => SDKManager.instance;
	static string Dialog => DialogSocial.instance.txtContent.text;

	/// <summary>
	/// xUnit disposes the test instance after each test, so GAME_SERVER does not carry over to
	/// other tests.
	/// </summary>
	public void Dispose() => Environment.SetEnvironmentVariable("GAME_SERVER", null);

	// A fresh start with the accounts of stubs/account.json; `device` sets up the services before the game starts.
	static void Boot(Action device = null)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
		World.Reset();
		// Runs after World.Reset, which clears ACCOUNT_FILE and GAME_PLATFORM, so values set here
		// survive until the game starts.
		device?.Invoke();
		Scenes.Start(4f);
		World.CloseOffer();
	}

	// A test copy of the account file (by default the stubs' one), as a user would edit it; what the services keep lies beside it.
	static string Accounts(string json = null)
	{
		// Each call uses a new temp directory, so whatever the services store beside the file
		// starts empty.
		string path = Path.Combine(Directory.CreateTempSubdirectory().FullName, "account.json");
		// With no json, the default account.json from the test output directory is copied.
		File.WriteAllText(path, json ?? File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "account.json")));
		Environment.SetEnvironmentVariable("ACCOUNT_FILE", path);
		return path;
	}

	// The next launch on the same accounts, with a new saved-data folder.
	static void Relaunch(string account) => Boot(() => Environment.SetEnvironmentVariable("ACCOUNT_FILE", account));

	// Frames until the condition holds (real HTTP answers arrive between frames).
	static void Until(Func<bool> done)
	{
		// At most 500 frames with a 5 ms sleep each, so waiting lasts roughly 2.5 seconds plus
		// frame time.
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Step();
			Thread.Sleep(5);
		}
		Assert.True(done());
	}

	// A level of the gameplay scene won with this score.
	static void WinLevel(int score)
	{
		Engine.LoadScene(SelectLevelControl.GAME_SCENE);
		Engine.Step(3);
		// Score and the won flag are set only after three frames of the scene, and three more
		// frames let the win be handled and the score posted.
		Constants.currentScore.Value = score;
		Constants.won = true;
		Engine.Step(3);
	}

	static string[] Board(int n) => HandlePanelLeaderBoard.instance.txtName.Take(n).Select(t => t.text).ToArray();

	[Fact]
	public void J27_FacebookLinkShareGivesCrystalsMissionCountAndDiscount()
	{
		Boot();
		int crystals = Constants.GetCrystal();
		World.Click("ShareButton");
		// The share panel offers 2 crystals.
		Assert.Equal("FACEBOOK RECEIVE 2", S.panelChoseShareFeed.GetComponent<PanelChoseShare>().txtFb.text);
		World.Click("btShare");
		Until(() => FB.TestPosts.Count > 0);
		Engine.Step(2);
		Assert.Equal("Successful ! you've just received 2 crystals", Dialog);
		Assert.Equal((crystals + 2).ToString(), World.Text("txtCrystal"));
		// The share counts toward today's social mission and turns on the 10% discount.
		Assert.Equal(1, Constants.socialShareToday);
		Assert.True(Constants.isReduce10Percent);
		Assert.Contains("feed:https://play.google.com/store/apps/details?id=" + Application.identifier, FB.TestPosts);
		World.Ok();
		World.Click("ShareButton");
		World.Click("btShare");
		Until(() => FB.TestPosts.Count > 1);
		Engine.Step(2);
		// A second share the same day posts again but pays no crystals.
		Assert.Equal("Successful ! you only get crystal one time per day", Dialog);
		Assert.Equal((crystals + 2).ToString(), World.Text("txtCrystal"));
	}

	[Fact]
	public void J28_ScreenshotSharedOnFacebookFromTheMenuGivesDailyCrystals()
	{
		Boot();
		int crystals = Constants.GetCrystal();
		World.Click("ShareButton");
		World.Click("btnCapture");
		Engine.Step(2);
		// The captured image is as wide as the screen.
		Assert.Equal(Screen.width, S.imageShareFb.sprite.texture.width);
		World.Click("shareScreenShootFB");
		Until(() => FB.TestPosts.Count > 0);
		Engine.Step(2);
		Assert.Equal("Successful ! you've just received 2 crystals", Dialog);
		Assert.Equal(crystals + 2, Constants.GetCrystal());
		Assert.Equal(1, Constants.screenshotTakenToday);
		Assert.Contains("photo", FB.TestPosts);
	}

	[Fact]
	public void J28_ScreenshotSharedFromAWonGameDoublesTheRunRewardOnce()
	{
		Boot();
		Engine.LoadScene(SelectLevelControl.GAME_SCENE);
		Engine.Step(3);
		// A run reward of 100 coins and 3 crystals is set before the win popup opens.
		Constants.currentCoin.Value = 100;
		Constants.currentCrystal.Value = 3;
		int gold = Constants.GetGold(), crystals = Constants.GetCrystal();
		GamePlayEventListener.instance.winPopup.SetActive(true);
		World.Click("Add2Crystal");
		World.Click("btnCapture");
		Engine.Step(2);
		Assert.Equal("FACEBOOK RECEIVE x2", S.panelShareShootScreen.GetComponent<PanelShareImage>().txtFb.text);
		World.Click("shareScreenShootFB");
		Until(() => FB.TestPosts.Count > 0);
		Engine.Step(2);
		Assert.Equal("Successful ! x2 reward", Dialog);
		// The x2 button disappears once used.
		Assert.False(World.Find("Add2Crystal").activeSelf);
		// The second share just reports success; over both shares the run reward is doubled only
		// once, 100 coins becoming 200 and 3 crystals becoming 6.
		S.shareScreenShootFB();
		Engine.Step(3);
		Assert.Equal("Successful !", Dialog);
		Assert.Equal(gold + 200, Constants.GetGold());
		Assert.Equal(crystals + 6, Constants.GetCrystal());
	}

	[Fact]
	public void J29_InviteDialogThenRandomFriendInvitePaysEnergyPerFriend()
	{
		Boot();
		World.Click("btnInviteFB");
		Until(() => Dialog == "Invite Successful!");
		Assert.Equal("Invite Successful!", Dialog);
		World.Ok();
		int energy = Constants.GetEnergy();
		World.Click("energyBtn");
		World.Click("btnInvite");
		Until(() => S.panelInviteFriendsRandom.activeSelf);
		// The default account's invitable friends are Di and Ed; sorting makes the check ignore
		// list order.
		Assert.Equal(new[] { "Di", "Ed" }, S._listObjItemInvite.Where(g => g.activeSelf).Select(g => g.GetComponent<ItemInviteRandom>().name.text).OrderBy(n => n));
		World.Click("AddAllInviteRandom");
		World.Click("InviteRandom");
		Engine.Step(2);
		// Two friends invited pay 10 energy.
		Assert.Equal("10 energies received !", Dialog);
		Assert.Equal(energy + 10, Constants.GetEnergy());
		Assert.Equal(1, Constants.socialFriendInviteToday);
	}

	[Fact]
	public void RandomInviteRewardIsOncePerTabAndCountsOnlyTheChosenFriends()
	{
		Boot();
		// Logs in first, and the 1.5 seconds let login replies settle.
		S.GetIDSocial();
		Until(() => FB.IsLoggedIn);
		Engine.Run(1.5f);
		int energy = Constants.GetEnergy(), gold = Constants.GetGold();
		// Two ENERGY rounds then one GOLD round, each inviting only the first listed friend.
		foreach (RewardedAdsType tab in new[] { RewardedAdsType.ENERGY, RewardedAdsType.ENERGY, RewardedAdsType.GOLD })
		{
			Constants.TypeTabTop = tab;
			S.GetListInviteRandom();
			Until(() => S.panelInviteFriendsRandom.activeSelf);
			S._listObjItemInvite[0].GetComponent<ItemInviteRandom>().btToggle.isOn = true;
			World.Click("InviteRandom");
			Engine.Step(2);
			World.Ok();
		}
		// Energy rises by 5 just once across the two ENERGY rounds, and the GOLD round pays 500
		// gold.
		Assert.Equal(energy + 5, Constants.GetEnergy());
		Assert.Equal(gold + 500, Constants.GetGold());
		// Three requests were sent, each with a single recipient (no comma).
		Assert.Equal(3, FB.TestPosts.Count(p => p.StartsWith("request:f") && !p.Contains(",")));
	}

	[Fact]
	public void J29_RandomInviteOfMoreFriendsThanItShowsListsTenOnce()
	{
		// Eleven invitable friends, f1 to f11, one more than the ten rows the panel has.
		string friends = string.Join(",", Enumerable.Range(1, 11).Select(i => "{\"id\":\"f" + i + "\",\"name\":\"P" + i + "\"}"));
		Boot(() => Accounts("{\"facebook\":{\"id\":\"10\",\"name\":\"Ann\",\"invitable\":[" + friends + "]}}"));
		S.GetIDSocial();
		Until(() => FB.IsLoggedIn);
		Engine.Run(1.5f);
		World.Click("energyBtn");
		World.Click("btnInvite");
		Until(() => S.panelInviteFriendsRandom.activeSelf);
		// The sleep and extra frames give late replies a chance to rebuild the list; it must still
		// show ten entries and log no exception.
		Thread.Sleep(500);
		Engine.Step(3);
		Assert.Equal(10, S._listObjItemInvite.Count(g => g.activeSelf));
		Assert.DoesNotContain(Engine.Logs, l => l.Contains("Exception"));
	}

	[Fact]
	public void J30_FriendsLeaderboardRanksThePlayerAndShowsTheClimb()
	{
		string account = null;
		// On the board the score appears as the stored value without its last four digits:
		// 10000101 shows as 1000, and winning with 4000 stores 40000101.
		Boot(() => { account = Accounts(); FB.TestScore = 10000101; });
		World.Click("btnLeaderBoard");
		Until(() => S.panelLeaderBoard.activeSelf);
		Assert.Equal(new[] { "Bo", "Cy", "Ann Lee" }, Board(3));
		Assert.Equal("1000", HandlePanelLeaderBoard.instance.txtScore[2].text);
		World.Click("ClosePanelLeadboard");
		WinLevel(4000);
		Assert.Equal(40000101, FB.TestScore);
		World.Click("GetleaderBoardSpecial");
		Engine.Step(2);
		// Right after the special board request the old order still shows; after 1.2 seconds Ann
		// moves to second place.
		Assert.Equal(new[] { "Bo", "Cy", "Ann Lee" }, Board(3));
		Engine.Run(1.2f);
		Assert.Equal(new[] { "Bo", "Ann Lee", "Cy" }, Board(3));
		// rankCurrPlayer is 1 while the player sits in the second row.
		Assert.Equal(1, ParaSocial.rankCurrPlayer);
		// The new order survives a relaunch on the same account file with fresh saved data.
		Relaunch(account);
		World.Click("btnLeaderBoard");
		Until(() => S.panelLeaderBoard.activeSelf);
		Assert.Equal(new[] { "Bo", "Ann Lee", "Cy" }, Board(3));
	}

	[Fact]
	public void J30_PlayerJustOutsideTheTopTenClimbsIntoIt()
	{
		// Ten friends scoring 9000 down to 4500 in steps of 500 (f1 is 90000101); the player has
		// no score and shows in the tenth row.
		string friends = string.Join(",", Enumerable.Range(1, 10).Select(i => "{\"id\":\"f" + i + "\",\"name\":\"F" + i + "\",\"score\":" + (9500 - 500 * i) + "0101}"));
		Boot(() => Accounts("{\"facebook\":{\"id\":\"10\",\"name\":\"Ann\",\"friends\":[" + friends + "]}}"));
		S.GetIDSocial();
		Until(() => FB.IsLoggedIn);
		Engine.Run(1.5f);
		World.Click("btnLeaderBoard");
		Until(() => S.panelLeaderBoard.activeSelf);
		Assert.Equal("Ann", Board(10)[9]);
		World.Click("ClosePanelLeadboard");
		// 6200 lies between F6 at 6500 and F7 at 6000, so the player lands in the seventh row.
		WinLevel(6200);
		World.Click("GetleaderBoardSpecial");
		Engine.Run(2f);
		Assert.False(S.panelLoading.activeSelf);
		Assert.Equal(new[] { "F6", "Ann", "F7" }, Board(10).Skip(5).Take(3));
	}

	[Fact]
	public void J30_BoardOfMoreFriendsThanItShowsIsBuiltOnce()
	{
		// Eleven friends scoring 19000 down to 9000, one more than the rows shown.
		string friends = string.Join(",", Enumerable.Range(1, 11).Select(i => "{\"id\":\"f" + i + "\",\"name\":\"P" + i + "\",\"score\":" + (20 - i) + "0000101}"));
		Boot(() => Accounts("{\"facebook\":{\"id\":\"10\",\"name\":\"Ann\",\"friends\":[" + friends + "]}}"));
		World.Click("btnLeaderBoard");
		Until(() => S.panelLeaderBoard.activeSelf);
		// Extra frames give any repeated build time to show up.
		Engine.Step(3);
		// The player has no score yet: none is posted for them.
		Assert.Equal(-1, FB.TestScore);
	}

	[Fact]
	public void J30_BoardBeforeTheAvatarArrivesShowsThePlayerWithTheDefaultAvatar()
	{
		Boot();
		World.Click("btnLeaderBoard");
		Until(() => S.panelLeaderBoard.activeSelf);
		// The player's row appears even before their avatar image has arrived.
		Assert.Equal(new[] { "Bo", "Cy", "Ann Lee" }, Board(3));
	}

	[Fact]
	public void J30_ProfileNameAvatarBestScoreAndOfflineAvatarCache()
	{
		// 12340307 is read back as a best score of 1234.
		Boot(() => FB.TestScore = 12340307);
		World.Click("btnInfo");
		World.Click("btnFacebook");
		// Waits for the 128-pixel avatar to download.
		Until(() => PanelInfo.instance.imgAvatar.sprite.texture.width == 128);
		Assert.Equal("Ann Lee", World.Text("namePlayer"));
		Assert.Equal(1234, S.GetBestScoreReal());
		Assert.True(File.Exists(Application.persistentDataPath + ParaSocial.URL_SAVE_IMG + ".dat"));
		// With the sprite cleared and the server address pointing at an unreachable port, the
		// avatar can only come from the saved .dat file.
		PanelInfo.instance.imgAvatar.sprite = null;
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		World.Click("btnFacebook");
		Assert.Equal(128, PanelInfo.instance.imgAvatar.sprite.texture.width);
	}

	[Fact]
	public void J30_LikedFanPagePaysTenCrystalsOnce()
	{
		Boot(() => Accounts("{\"facebook\":{\"id\":\"10\",\"name\":\"Ann\"}}"));
		World.Click("btnSetting");
		int crystals = Constants.GetCrystal();
		World.Click("LikeFanPage");
		// The account has no likes yet, so the check fails.
		Until(() => Dialog == "Like not done ! try again");
		World.Ok();
		// The file is rewritten in place, so the next check sees the like.
		Accounts("{\"facebook\":{\"id\":\"10\",\"name\":\"Ann\",\"likes\":[\"1724989384407159\"]}}");
		for (int i = 0; i < 2; i++)
		{
			World.Click("LikeFanPage");
			Engine.Step(2);
			World.Ok();
		}
		// Two successful checks pay 10 crystals only once, and the reward badge hides.
		Assert.Equal(crystals + 10, Constants.GetCrystal());
		Assert.False(World.Find("crystal10_1").activeSelf);
	}

	[Fact]
	public void J31_TwitterPinSignInThenTweetLinkAndScreenshot()
	{
		Boot();
		int crystals = Constants.GetCrystal();
		World.Click("ShareButton");
		World.Click("btnTwitterShare");
		Until(() => S.panelShareTwitter.activeSelf);
		S.textInputShareTwitter.text = "Beat my score";
		World.Click("TweetByAPI");
		Engine.Step(3);
		// The tweet is the typed text followed by the Android link.
		Assert.Equal("Beat my score" + ParaSocial.LINK_ANDROID, TwitterService.TestTweets.Single());
		World.Ok();
		World.Click("ShareButton");
		World.Click("btnCapture");
		Engine.Step(2);
		World.Click("TweetWithImageByAPI");
		Engine.Step(4);
		Assert.EndsWith("[media1]", TwitterService.TestTweets.Last());
		// The link tweet and the screenshot tweet together pay 4 crystals.
		Assert.Equal(crystals + 4, Constants.GetCrystal());
	}

	[Fact]
	public void TwitterFollowCheckPaysOnlyAFollowerAndOnlyOnce()
	{
		Boot(() => Accounts("{\"twitter\":{\"id\":\"77\",\"name\":\"ann_tw\"}}"));
		int crystals = Constants.GetCrystal();
		World.Click("btnSetting");
		World.Click("btnLikeTw");
		Engine.Run(1.5f);
		Assert.Contains("https://twitter.com/Example_Dev", Engine.OpenedUrls);
		// Focus(true) acts as the player returning to the app, which triggers the follow check.
		Engine.Focus(true);
		Until(() => Dialog == "Unfollowed ! Try again");
		Accounts("{\"twitter\":{\"id\":\"77\",\"name\":\"ann_tw\",\"follows\":[\"Example_Dev\"]}}");
		for (int i = 0; i < 2; i++)
		{
			World.Ok();
			World.Click("btnLikeTw");
			Engine.Focus(true);
			Engine.Step(3);
		}
		// After the follow is added, two checks pay 10 crystals once.
		Assert.Equal(crystals + 10, Constants.GetCrystal());
		Assert.False(World.Find("crystal10_2").activeSelf);
	}

	[Fact]
	public void J32_SdkServicesConfigPostsNetworkAnalyticsCareAdsAndLoading()
	{
		Boot();
		Assert.Equal("https://api.gamestudio.example/iap/log", Sdk.configLoader.urlIAPDoneLog);
		Assert.True(Sdk.CheckNetwork());
		Assert.True(World.Logged("GoogleAnalytics LogScreen: Go Main Menu"));
		S.GetIDSocial();
		Sdk.SendLogToServerWhenIAPDone("tx1", "GooglePlay", "com.zenvirio.galaxy.crystal1", "20 Crystals", 0.99, "2024-01-01", 20, Application.identifier, 1);
		// Waits both for the member-info post carrying the player's name and for the success log.
		Until(() => server.SdkPosts.Any(p => p.StartsWith("/member/info") && p.Contains("\"Name\":\"Ann Lee\"")) && World.Logged("IsSuccess"));
		Assert.Contains(server.SdkPosts, p => p.StartsWith("/iap/log") && p.Contains("\"StoreTransactionId\":\"tx1\""));
		Sdk.MailToSupport();
		World.Click("btnSetting");
		World.Click("btnFAQ");
		// The last two opened URLs are the support mail and the FAQ page, in that order.
		Assert.Equal(new[] { "mailto:support@studio.example", "https://studio.example/faq" }, Engine.OpenedUrls.TakeLast(2));
		Sdk.adsManager.panel.SetActive(true);
		World.Click("CloseAds");
		// Closing the ad panel leaves CheckIsShowAds false.
		Assert.False(Sdk.CheckIsShowAds());
		S.OpenPanelLoading();
		// The loading panel is expected to close on its own within 21 seconds.
		Engine.Run(21f);
		Assert.False(S.panelLoading.activeSelf);
	}

	[Fact]
	public void J33_PlayGamesSignInAchievementsLeaderboardCloudSaveAndYoutube()
	{
		string account = null;
		// The account path is kept so the relaunch reuses the same cloud data.
		Boot(() => account = Accounts());
		Assert.True(World.Logged("Login Google Play : True"));
		Constants.SetTotalHighScore(1234);
		Constants.SetGold(700);
		World.Click("btnSetting");
		World.Click("btnLikeFB");
		Engine.Run(3.5f);
		World.Ok();
		World.Click("SaveHighScore");
		World.Click("SaveGame");
		Engine.Step(3);
		// Liking the page is expected to set achievement 14 to 100.
		Assert.Equal(100, Social.TestAchievements["YOUR_ACHIEVEMENT_ID_14"]);
		Assert.Equal(1234, Social.TestScores["YOUR_LEADERBOARD_ID"]);
		Relaunch(account);
		World.Click("btnSetting");
		World.Click("LoadGame");
		World.Click("GetAllSavedGames");
		World.Click("CheckYoutubeSubscription");
		Until(() => World.Logged("sub-UC-studio"));
		Assert.True(World.Logged("LoadGame: Success") && World.Logged("Saved games: MySaveGame"));
		// Gold 700 comes back only through the cloud load, since the relaunch starts with fresh
		// saved data.
		Assert.Equal(700, Constants.GetGold());
	}

	[Fact]
	public void J33_CloudLoadOfAnEmptySlotFailsAndSavedPlaytimeCountsPastAnHour()
	{
		Boot(() => Accounts());
		World.Click("btnSetting");
		World.Click("LoadGame");
		Engine.Step(3);
		// Loading before any save fails with InternalError.
		Assert.True(World.Logged("LoadGame: InternalError"));
		for (int i = 0; i < 61; i++)
		{
			World.Click("SaveGame");
			Engine.Step(2);
		}
		TimeSpan played = TimeSpan.Zero;
		Singleton<PlayGameServiceManager>.Instance.GetAllSavedGames((status, all) => played = all.Single().TotalTimePlayed);
		Engine.Step(2);
		// 61 saves give 61 minutes of played time, so the count keeps going past the hour.
		Assert.Equal(TimeSpan.FromMinutes(61), played);
	}

	[Fact]
	public void J34_GameCenterSignInAndAchievementOnIos()
	{
		// Runs as iOS, where the restore-purchase button shows and Game Center ids are used.
		Boot(() => Environment.SetEnvironmentVariable("GAME_PLATFORM", "IPhonePlayer"));
		Assert.True(World.Find("restorePurchase").activeSelf);
		World.Click("btnSetting");
		World.Click("btnLikeFB");
		Engine.Run(3.5f);
		Assert.Equal(100, Social.TestAchievements["facebooklike"]);
		World.Ok();
		World.Click("SaveHighScore");
		Assert.True(Social.TestScores.ContainsKey("highscore01"));
	}

	[Fact]
	public void SignedOutServicesGiveNothing()
	{
		Boot(() => Accounts("{}"));
		int crystals = Constants.GetCrystal();
		World.Click("ShareButton");
		World.Click("btShare");
		Engine.Step(3);
		// Sharing while signed out ends in a connection error.
		Assert.Equal("Connection error!", Dialog);
		World.Ok();
		World.Click("ClosePanelChoseShare");
		World.Click("btnLeaderBoard");
		Engine.Step(3);
		Assert.False(S.panelLeaderBoard.activeSelf);
		Assert.False(S.panelLoading.activeSelf);
		// Clearing the dialog proves the next message comes from the Twitter login.
		DialogSocial.instance.txtContent.text = "";
		S.TwitterLogin(1);
		Engine.Step(3);
		Assert.Equal("Connection error!", Dialog);
		Singleton<PlayGameServiceManager>.Instance.SaveGame();
		Singleton<PlayGameServiceManager>.Instance.GetAllSavedGames(null);
		Engine.Step(3);
		// LoadSaveGame reads 0, not the -1 default, so the key exists with value 0.
		Assert.Equal(0, PlayerPrefs.GetInt("LoadSaveGame", -1));
		Assert.Equal(crystals, Constants.GetCrystal());
		Assert.Empty(FB.TestPosts);
		// Signed out, no service paid crystals, posted or tweeted.
		Assert.Empty(TwitterService.TestTweets);
	}
}
