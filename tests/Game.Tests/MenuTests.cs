/*
 * Drives the lobby through the scenes the host builds, asserting on named UI objects, on text
 * labels, on saved values in Constants and on logged dialog lines. Each test starts from Boot,
 * which resets the World, applies any saved data before the scenes start and closes the opening
 * offer, so a test only sees its own state. Planes are chosen by writing Constants.currentPlane
 * and calling CheckActive, the same path the carousel uses. Plane numbers start at 1, while lock
 * and level slots are indexed from 0, so plane 3 lives in GetLockPlane(2). Engine.Run advances
 * simulated seconds, which lets timers, video rewards and animations finish.
 */
using System;
using UnityEngine;
using Xunit;

// The menu (Lobby) jobs J01, J04-J17, through the scenes the host builds.
public class MenuTests
{
	static MenuEventListener M => MenuEventListener.instance;

	// A fresh start with the given saved data.
	static void Boot(Action saved = null)
	{
		World.Reset();
		saved?.Invoke();
		Scenes.Start(4f);
		World.CloseOffer();
	}

	static void Select(int plane)
	{
		// CheckActive refreshes the showcase for the new value; if the value were only written,
		// the labels would keep showing the previous plane.
		Constants.currentPlane.Value = plane;
		M.CheckActive();
	}

	static bool On(string name) => World.Find(name).activeInHierarchy;

	/// <summary>
	/// Reloads the lobby to stand in for a later visit; the three steps give its start-up code time
	/// to read the saved values.
	/// </summary>
	static void Lobby()
	{
		Engine.LoadScene("Lobby");
		Engine.Step(3);
	}

	[Fact]
	public void J01_BootShowsSplashThenLobbyWithSavedWallet()
	{
		Boot(() => { Constants.SetGold(1234); Constants.SetCrystal(56); Constants.SetEnergy(78); });
		Animator splash = World.Find("spineLoading").GetComponent<Animator>();
		// The splash animator's isLoadCompleted flag is set once loading finishes, and the loading
		// canvas is hidden after that.
		Assert.True(splash.GetBool("isLoadCompleted"));
		Assert.False(On("canvasLoad"));
		Assert.NotNull(SocialController.instance);
		Assert.Equal("1234", World.Text("txtCoin"));
		Assert.Equal("56", World.Text("txtCrystal"));
		Assert.Equal("78", World.Text("txtEnergy"));
		Assert.True(On("txtCounter"));
	}

	[Fact]
	public void J04_WalletChangesAreSavedAndShownAtTheNextVisit()
	{
		// Trace: 49 crystals less 40 for the buy40 pack leaves 9 and adds 5000 gold, and playing
		// level 1 takes energy from 100 to 95. The counter label appears only after that spend.
		Boot(() => Constants.SetCrystal(49));
		Assert.Equal("0", World.Text("txtCoin"));
		Assert.Equal("100", World.Text("txtEnergy"));
		Assert.False(On("txtCounter"));
		World.Click("itemShop");
		World.Click("buy40");
		World.Ok();
		World.Click("back");
		World.Click("fight");
		Engine.Run(1f);
		World.Click("level1");
		Lobby();
		Assert.Equal("5000", World.Text("txtCoin"));
		Assert.Equal("9", World.Text("txtCrystal"));
		Assert.Equal("95", World.Text("txtEnergy"));
		Assert.True(On("txtCounter"));
	}

	[Fact]
	public void J05_ShowcaseShowsLockPriceNameLevelAndStats()
	{
		Boot(() => Constants.SetLevelPlane(0, 3));
		Assert.Equal("Galaxy Fighter", World.Text("NamePlane"));
		Assert.Equal("LEVEL 3", World.Text("LevelPlane"));
		Assert.True(On("fight"));
		Assert.False(On("buyPlane"));
		float attack1 = IndexPlane.instance.indexCurrent[0].fillAmount;
		Select(7);
		Assert.Equal("Crystal Blade", World.Text("NamePlane"));
		Assert.Equal("150", World.Text("costPlane"));
		Assert.True(On("iconCrystal") && On("lockPlane") && On("buyPlane"));
		Assert.False(On("fight") || On("LevelPlane"));
		// The stat bars are redrawn for plane 7, so the first attack fill no longer matches plane
		// 1's.
		Assert.NotEqual(attack1, IndexPlane.instance.indexCurrent[0].fillAmount);
		Assert.True(World.Find("mainSpaceShip7").GetComponent<Spine.Unity.SkeletonAnimator>().enabled);
		Assert.False(World.Find("mainSpaceShip1").GetComponent<Spine.Unity.SkeletonAnimator>().enabled);
		Engine.Run(3.2f);
		Assert.True(World.Find("mainSpaceShip7").GetComponent<Animator>().GetBool("isUpgrade"));
	}

	[Fact]
	public void J05_PriceLabelFollowsTheUnlockType()
	{
		Boot();
		(int plane, string label, string icon)[] cases = { (3, "5000", "iconCoin"), (2, "VIDEO", "iconVideo"), (4, "LOCKED", "iconLock"),
			(11, InAppPurchaseController.instance.textPhoenixPlane, null), (12, InAppPurchaseController.instance.textDarkBusterPlane, null) };
		foreach (var c in cases)
		{
			Select(c.plane);
			Assert.Equal(c.label, World.Text("costPlane"));
			foreach (string icon in new[] { "iconCoin", "iconCrystal", "iconLock", "iconVideo" }) Assert.Equal(icon == c.icon, On(icon));
		}
	}

	[Fact]
	public void J06_BuyPlaneWithGoldUnlocksItAndAdvancesTheAchievement()
	{
		Boot(() => Constants.SetGold(6000));
		Select(3);
		World.Click("buyPlane");
		Assert.True(On("popupBuyPlane"));
		World.Click("YesBuy");
		// After buying plane 3 for 5000, 6000 gold leaves 1000. The unlock goes into slot 2, and
		// slot 11 stays locked.
		Assert.Equal(0, Constants.GetLockPlane(11));
		Assert.Equal("1000", World.Text("txtCoin"));
		Assert.Equal(1000, Constants.GetGold());
		Assert.Equal(1, Constants.GetLockPlane(2));
		Assert.True(On("fight"));
		Assert.True(World.Logged("Dialog: UNLOCK SPACESHIP SUCCESSFUL !"));
		// Buying a plane also counts toward achievement slot 7.
		Assert.Equal(1, Constants.GetAchievementProcess(7));
	}

	[Fact]
	public void J06_ShortOfMoneyOffersTheShortfall()
	{
		Boot(() => { Constants.SetGold(1000); Constants.SetCrystal(145); });
		Select(8);
		World.Click("buyPlane");
		Assert.True(On("panelEnoughRecommend"));
		// From 1000 gold the shortfall for plane 8 is reported as 14000, and it is offered as a
		// gold chest bought in the store rather than as a video.
		Assert.Equal(14000, SocialController.instance.goldEnough);
		Assert.Equal("MEDIUM GOLD CHEST", SocialController.instance.txtContentEnough1.text);
		Assert.True(On("btnInApp") && !On("btnVideo"));
		World.Click("ClosePanelGetFullEnergy");
		Select(7);
		World.Click("buyPlane");
		// Plane 7 costs 150 crystals and 145 are held, so the 5-crystal package is offered;
		// watching the video gives 145 + 5 = 150.
		Assert.Equal("5 CRYSTAL PACKAGE", SocialController.instance.txtContentEnough1.text);
		World.Click("btnVideo");
		Engine.Run(1.5f);
		Assert.Equal("150", World.Text("txtCrystal"));
		Assert.True(World.Logged("Dialog: Receive 5 crystals successful!"));
	}

	[Fact]
	public void J07_UnlockByLevelByVideoOrInTheStore()
	{
		Boot();
		Select(4);
		World.Click("buyPlane");
		// Plane 4 unlocks at level 45. Unlocking fails until SetLevelCompleted(45) is saved, and
		// then succeeds in slot 3.
		Assert.Equal("Unlock at level 45", World.Text("txtContentUnlock"));
		World.Click("btnUnlock");
		Assert.Equal("UNLOCK UNSUCCESSFUL !", World.Text("txtNotiLock"));
		World.Click("CloseNotiLock");
		Constants.SetLevelCompleted(45);
		World.Click("buyPlane");
		World.Click("btnUnlock");
		Assert.Equal("UNLOCK SUCCESSFUL !", World.Text("txtNotiLock"));
		Assert.Equal(1, Constants.GetLockPlane(3));
		World.Click("CloseNotiLock");
		Select(2);
		World.Click("buyPlane");
		// Plane 2 unlocks by video: after the simulated ad finishes, slot 1 is opened.
		Engine.Run(1.5f);
		Assert.Equal(1, Constants.GetLockPlane(1));
		Assert.Equal("Unlock successful !", World.Text("txtNotiLock"));
		World.Click("CloseNotiLock");
		foreach (int plane in new[] { 6, 11, 12 })
		{
			Select(plane);
			World.Click("buyPlane");
			// Planes 6, 11 and 12 cannot be unlocked in the lobby, so every slot stays 0; the
			// logged store ids show that a purchase was started for each of them.
			if (plane == 6) World.Click("btnUnlock");
			Assert.Equal(0, Constants.GetLockPlane(plane - 1));
		}
		foreach (string sku in new[] { "plane1", "phoenix", "darkbuster" }) Assert.True(World.Logged("'com.zenvirio.galaxy." + sku + "'"));
	}

	[Fact]
	public void J07_StarRuleNeeds90Stars()
	{
		// 29 levels at 3 stars plus one at 2 gives 87 + 2 = 89 stars, one short of 90, so plane 5
		// (slot 4) stays locked until level 29 is raised to 3.
		Boot(() => { for (int i = 0; i < 29; i++) Constants.SetLevelStar(i, 3); Constants.SetLevelStar(29, 2); });
		Select(5);
		World.Click("buyPlane");
		Assert.Equal("You have 89 star", World.Text("txtDetailUnlock"));
		World.Click("btnUnlock");
		Assert.Equal(0, Constants.GetLockPlane(4));
		World.Click("CloseNotiLock");
		Constants.SetLevelStar(29, 3);
		World.Click("buyPlane");
		World.Click("btnUnlock");
		Assert.Equal(1, Constants.GetLockPlane(4));
	}

	[Fact]
	public void J08_UpgradeTimerEndsInNextLevel()
	{
		Boot();
		World.Click("upgrade");
		Assert.True(On("LastUpgradeCanvas") && On("mainUpdate1"));
		Assert.False(On("showCanvas"));
		World.Click("btnUpgrade");
		Assert.Equal(1, Constants.GetPlaneUpgrading());
		// After 59.5 s the label reads 01:00, so the upgrade still has about a minute left; by
		// 120.5 s in total plane 1 has reached level 2 and the upgrading marker is back to 0.
		Engine.Run(59.5f);
		Assert.Equal("01:00", World.Text("txtTimeUpgrade"));
		Engine.Run(61f);
		Assert.Equal(2, Constants.GetLevelPlane(0));
		Assert.Equal(0, Constants.GetPlaneUpgrading());
		Assert.True(World.Logged("Dialog: 'Galaxy Fighter' upgrade complete!"));
		World.Ok();
		World.Click("back");
		Assert.Equal("LEVEL 2", World.Text("LevelPlane"));
	}

	[Fact]
	public void J08_OneUpgradeAtATimeAndSkipByVideo()
	{
		// Unlocking slot 2 makes plane 3 selectable, so the test can show that a second upgrade is
		// refused while plane 1 is still upgrading.
		Boot(() => Constants.SetLockPlane(2, 1));
		World.Click("upgrade");
		World.Click("btnUpgrade");
		World.Click("back");
		Select(3);
		World.Click("upgrade");
		Assert.True(World.Logged("Dialog: Please wait while 'Galaxy Fighter' upgrade!"));
		World.Ok();
		Assert.False(On("LastUpgradeCanvas"));
		Select(1);
		World.Click("upgrade");
		World.Click("btnSkip");
		// Skipping by video ends the running upgrade at once instead of waiting for its timer.
		World.Click("btnSkipVideo");
		Engine.Run(1.5f);
		Assert.Equal(2, Constants.GetLevelPlane(0));
		Assert.Equal(0, Constants.GetPlaneUpgrading());
	}

	[Fact]
	public void J08_UpgradeEndsAwayFromTheUpgradeView()
	{
		Boot();
		World.Click("upgrade");
		World.Click("btnUpgrade");
		World.Click("back");
		// The timer keeps running after leaving the upgrade view, and it still completes the level
		// and shows the dialog.
		Engine.Run(121f);
		Assert.Equal("LEVEL 2", World.Text("LevelPlane"));
		Assert.True(World.Logged("Dialog: 'Galaxy Fighter' upgrade complete!"));
	}

	[Fact]
	public void J09_ItemShopSpendsCrystalsAndKeepsThem()
	{
		Boot(() => Constants.SetCrystal(100));
		World.Click("itemShop");
		Assert.True(On("itemCanvas"));
		World.Click("buyRocket");
		World.Ok();
		World.Click("buyShield");
		World.Ok();
		// Rocket and shield together cost 30 of the 100 crystals. Buy40 then takes 40 more, and
		// the second buy40 fails because 30 is less than 40.
		Assert.Equal("70", World.Text("txtCrystal"));
		Assert.Equal(10, Constants.GetRocket());
		World.Click("buy40");
		Assert.Equal("30", World.Text("txtCrystal"));
		Assert.Equal("5000", World.Text("txtCoin"));
		World.Ok();
		World.Click("buy40");
		Assert.True(On("popupNotEnough"));
		// The lobby reload shows that the crystal and item counts were saved, not only shown on
		// screen.
		Lobby();
		Assert.Equal("30", World.Text("txtCrystal"));
		Assert.Equal(10, Constants.GetShield());
	}

	[Fact]
	public void J09_VideoGivesTenPercentOffTheNextBuy()
	{
		Boot(() => Constants.SetCrystal(30));
		World.Click("coinBtn");
		World.Click("btnVideo");
		// The video sets a one-time 10 % discount flag. Support is listed at 25, and buying it
		// takes 30 down to 8, so 22 was charged; the purchase clears the flag.
		Engine.Run(1.5f);
		Assert.True(Constants.isReduce10Percent);
		World.Click("CloseNotiLock");
		World.Click("btnCloseRecommend");
		World.Click("itemShop");
		World.Click("buySupport");
		Assert.Equal(8, Constants.GetCrystal());
		Assert.False(Constants.isReduce10Percent);
		Assert.Equal("25", UIListItem.instance.buyItemSupport.text);
	}

	[Fact]
	public void J10_FightGoesToTheLevelMap()
	{
		Boot(() => { Constants.SetGold(321); Constants.SetLevelCompleted(2); });
		World.Click("fight");
		// Fight sets LoadingScreen.SCENE to the level map. With 2 levels completed, level 3 is
		// open and level 4 still locked.
		Assert.Equal("SelectLevel", LoadingScreen.SCENE);
		Engine.Run(1f);
		Assert.NotNull(SelectLevelControl.instance);
		Assert.Equal("321", SelectLevelControl.instance.txtCoin.text);
		Assert.False(World.Find("lock3").activeSelf);
		Assert.True(World.Find("lock4").activeSelf);
		// Going back through the Loading scene with SCENE set to Lobby should rebuild the menu
		// listener.
		LoadingScreen.SCENE = "Lobby";
		Engine.LoadScene("Loading");
		Engine.Step(3);
		Assert.NotNull(M);
	}

	[Fact]
	public void J11_BackClosesInOrderThenAsksToQuit()
	{
		Boot();
		World.Click("btnSetting");
		// Escape closes the open panel first; only with nothing open does back show the quit
		// panel. In a sub-view such as the item shop, back returns to the main canvas.
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(On("panelSetting"));
		World.Click("coinBtn");
		Assert.True(On("popupRecommend"));
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(On("popupRecommend"));
		World.Click("back");
		Assert.True(On("quitPanel"));
		World.Click("noQuit");
		Assert.False(On("quitPanel"));
		World.Click("itemShop");
		World.Click("back");
		Assert.True(On("showCanvas") && On("canvasTop"));
		World.Click("back");
		World.Click("yesQuit");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J12_FreeEnergyOncePerWindow()
	{
		Boot();
		// At the World's reset hour no free energy is given. Hour 8 falls in the 7h–10h window and
		// gives 50 once; another visit in the same window gives nothing more; hour 18 opens
		// another window and gives 50 again.
		Engine.Run(2.5f);
		Assert.Equal("100", World.Text("txtEnergy"));
		World.ClockHour(8);
		Lobby();
		Engine.Run(2.5f);
		Assert.Equal("150", World.Text("txtEnergy"));
		Assert.True(World.Logged("[7h-10h] Receiced 50 energies"));
		Lobby();
		Engine.Run(2.5f);
		Assert.Equal(150, Constants.GetEnergy());
		World.ClockHour(18);
		Lobby();
		Engine.Run(2.5f);
		Assert.Equal("200", World.Text("txtEnergy"));
	}

	[Fact]
	public void J13_OnlineGiftCountsDownThenPays()
	{
		Boot();
		Assert.StartsWith("04:5", World.Text("txtTimeGift"));
		// Setting the counter just under the first gift time and stepping lets the countdown cross
		// it, which turns on the gift animation.
		ParaSocial.timeCountNow = 299.9f;
		Engine.Step(10);
		Assert.True(World.Find("onlineGift").GetComponent<Animator>().GetBool("isGift"));
		World.Click("onlineGift");
		World.Click("btGift1");
		Assert.Equal("300", World.Text("txtCoin"));
		Assert.Equal("300 GOLD RECEIVED !", World.Text("txtSuccessContent"));
		Assert.True(On("bgReceived1"));
		World.Click("okSuccess");
		Assert.Equal(1, ParaSocial.giftNumberOfTime);
	}

	[Fact]
	public void J13_SixPackagesThenTheRoundStartsAgain()
	{
		Boot();
		for (int i = 0; i < 6; i++)
		{
			// Pushing the counter past each TIME_GIFT entry makes each of the six packages
			// claimable in turn. After the sixth claim giftNumberOfTime goes back to 0, and the
			// received marks clear after a short delay.
			ParaSocial.timeCountNow = ParaSocial.TIME_GIFT[i] + 1;
			Engine.Step(2);
			World.Click("onlineGift");
			World.Click("btGift" + (i + 1));
			World.Click("okSuccess");
		}
		Assert.Equal(6, Constants.GetCrystal());
		Assert.Equal(190, Constants.GetEnergy());
		// The gold total is checked against a range because the packages do not pay a fixed
		// amount.
		Assert.InRange(Constants.GetGold(), 2850, 3450);
		Assert.Equal(0, ParaSocial.giftNumberOfTime);
		Engine.Run(2.1f);
		Assert.False(World.Find("bgReceived1").activeSelf);
	}

	[Fact]
	public void J14_SpinWheelTimerSpinAndVideoSpin()
	{
		Boot();
		Assert.StartsWith("59:5", World.Text("txtTimeSpin"));
		Assert.False(On("iconTimeSpin"));
		// Going past TIME_SPIN grants one spin, shown as 1. The free spin uses it up, and the
		// video spin adds one back.
		ParaSocial.timeCountNowSpin = ParaSocial.TIME_SPIN + 1;
		Engine.Step();
		Assert.Equal("1", World.Text("txtIndexSpin"));
		World.Click("spinWheel");
		Assert.True(On("spinWheelObject"));
		Assert.False(On("showCanvas"));
		World.Click("btnSpin");
		Engine.Run(3.2f);
		Assert.True(World.Logged("Dialog: You received"));
		World.Ok();
		Assert.Equal(0, Constants.GetCountSpin());
		World.Click("btnSpin");
		World.Click("btnVideoSpin");
		Engine.Run(1.5f);
		Assert.Equal(1, Constants.GetCountSpin());
		World.Ok();
		World.Click("spinWheel");
		Assert.True(On("showCanvas"));
		Assert.False(On("spinWheelObject"));
	}

	[Fact]
	public void J15_TopBarOffersByType()
	{
		Boot();
		World.Click("energyBtn");
		Assert.Equal("Receive energies", World.Text("txtContentVideo"));
		Assert.True(On("iconEnergy"));
		World.Click("btnCloseRecommend");
		World.Click("crystalBtn");
		// Each top-bar button fills the shared recommend popup with its own text and icon, so the
		// energy icon is hidden for the crystal offer.
		Assert.Equal("Receive 5 crystals", World.Text("txtContentInvite"));
		Assert.False(On("iconEnergy"));
		World.Click("btnVideo");
		Engine.Run(1.5f);
		Assert.Equal("1", World.Text("txtCrystal"));
		Assert.Equal("1 crystal received !", World.Text("txtNotiLock"));
		World.Click("CloseNotiLock");
	}

	[Fact]
	public void J16_CheatButtons()
	{
		Boot();
		// Before the gold cheat has been pressed three times, hackLevel changes nothing. Once it
		// has, hackLevel unlocks every plane and fills the stars.
		World.Click("hackLevel");
		Assert.Equal(0, Constants.GetLockPlane(11));
		Assert.Equal(0, Constants.GetStar());
		Boot();
		World.Click("hackGold");
		// The first two presses leave gold at 0; only the third gives 1000000 gold and 1000
		// energy.
		World.Click("hackGold");
		Assert.Equal("0", World.Text("txtCoin"));
		World.Click("hackGold");
		Assert.Equal("1000000", World.Text("txtCoin"));
		Assert.Equal(1000, Constants.GetEnergy());
		World.Click("hackLevel");
		Assert.True(Constants.LevelFull);
		Assert.Equal(1, Constants.GetLockPlane(11));
		Assert.Equal(180, Constants.GetStar());
	}

	[Fact]
	public void J17_PanelsAndLinks()
	{
		Boot(() => Constants.SetLevelCompleted(5));
		// With 5 levels completed the rate popup appears on start. Rating hides it, and it stays
		// hidden on the next visit.
		Assert.True(On("popupRate"));
		World.Click("btnRate");
		Assert.False(On("popupRate"));
		World.Click("btnSetting");
		World.Click("btnFAQ");
		World.Click("btnCloseSetting");
		World.Click("btnInfo");
		Assert.True(On("panelInfo"));
		World.Click("btnCloseInfo");
		World.Click("btnMoreGame");
		World.Click("morePet");
		// URLs are compared in the order they were opened: rate, FAQ, then the more-games entry.
		Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=" + Application.identifier, "https://studio.example/faq",
			"https://play.google.com/store/apps/details?id=com.example.petpuzzle&hl=en" }, Engine.OpenedUrls);
		World.Click("ClickCloseMoregame");
		// The popup is shown directly here to check that Escape closes it.
		PopupManager.instance.popup.SetActive(true);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.False(On("popupManager"));
		Lobby();
		Assert.False(On("popupRate"));
	}

	[Fact]
	public void J17_OffersOnlyOnVisitsWithoutInterstitial()
	{
		Boot();
		var closed = new System.Collections.Generic.HashSet<string>();
		// Visit n where n % 4 == 2 must never show an offer. Over visits 2–40, the first-purchase
		// panel and the VIP panel must each be closed at least once.
		for (int visit = 2; visit <= 40; visit++)
		{
			Lobby();
			string open = On("panelFirstIAP") ? "ClickCloseFirstIAP" : On("panelBuyVip") ? "ClickCloseVip" : null;
			Assert.False(visit % 4 == 2 && open != null);
			if (open == null) continue;
			World.Click(open);
			Assert.False(On("panelFirstIAP") || On("panelBuyVip"));
			closed.Add(open);
		}
		Assert.Equal(2, closed.Count);
	}
}
