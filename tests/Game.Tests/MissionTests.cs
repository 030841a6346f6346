/*
 * Tests daily missions, achievements and data tables by starting the lobby with chosen levels and
 * saved prefs, and then reading the UI and Constants. Start writes the completed level and any
 * prefs, runs PlayerPrefController.LoadToday and only then starts the scenes, so the day's
 * missions are built from those values; it also dismisses the opening offer and the rate popup.
 * Counters fills every day counter so every mission counts as done.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class MissionTests
{
	/// <summary>
	/// In the missionDay format, so that saved missions count as today's and are restored instead
	/// of being drawn again.
	/// </summary>
	static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

	// A fresh install (or the saved prefs set by `prefs`), started as the host does.
	static void Start(int level = 0, Action prefs = null)
	{
		World.Reset();
		Constants.SetLevelCompleted(level);
		prefs?.Invoke();
		PlayerPrefController.LoadToday();
		Scenes.Start(4f);
		World.CloseOffer();
		if (World.Find("popupRate").activeInHierarchy) World.Click("btnLater");
	}

	// Sets every day's counter (1000 is past any mission's number), as their writers do.
	static void Counters(int v = 1000)
	{
		// Reflection finds every public int field on Constants whose name ends in Today; the
		// online-gift count is a reactive value and has to be set on its own.
		foreach (var f in typeof(Constants).GetFields().Where(f => f.Name.EndsWith("Today") && f.FieldType == typeof(int))) f.SetValue(null, v);
		Constants.onlineGiftOpenedToday.Value = v;
		DailyMissionController.instance.UpdateMissionProgress();
	}

	static void Lobby()
	{
		Engine.LoadScene("Lobby");
		Engine.Step(2);
		World.CloseOffer();
	}

	[Fact]
	public void J18_SavedMissionsRestoreAndProgressFromTheDaysCounters()
	{
		Start(prefs: () =>
		{
			PlayerPrefs.SetString("missionDay", Today);
			PlayerPrefs.SetInt("hasTodayMission", 1);
			PlayerPrefs.SetInt("dailymissionNo", 2);
			// Two saved missions with template indices 8 and 1, so only two rows appear and row 3
			// stays hidden.
			PlayerPrefs.SetInt("dailymissionList0TemplateIndex", 8);
			PlayerPrefs.SetInt("dailymissionList1TemplateIndex", 1);
			PlayerPrefs.SetInt("onlineGiftOpenedToday", 1);
		});
		Assert.Equal(new[] { 8, 1 }, Constants.todayMissions.Select(m => m.templateIndex));
		Assert.False(World.Find("notificationBG").activeSelf);
		// Claiming the online gift raises the day's gift count, which completes mission 1 while
		// mission 2 stays at 0/1.
		UnityEngine.Object.FindObjectOfType<ReceiveEvent>().btRcveiveGift(0);
		Assert.Equal("1", World.Text("notiText"));
		World.Click("okSuccess");
		World.Click("quest");
		Assert.True(World.Find("missionComplete1").activeSelf);
		Assert.Equal("Share the game 1 time", World.Text("missionName2"));
		Assert.Equal("0/1", World.Text("missionProgress2"));
		Assert.False(World.Find("mission3").activeSelf);
	}

	[Fact]
	public void J19_ClaimTheDaysRewardThenClose()
	{
		Start(level: 38);
		Counters();
		World.Click("quest");
		// Level 38 gets three missions; once all are complete, claiming pays 1000 gold and 4
		// crystals. After closing, the quest button stays hidden, even after a reload.
		Assert.Equal(3, Enumerable.Range(1, 5).Count(i => World.Find("mission" + i).activeSelf));
		World.Click("claimButton");
		Assert.Equal(1000, Constants.GetGold());
		Assert.Equal(4, Constants.GetCrystal());
		Assert.Equal("1000", World.Text("txtCoin"));
		Assert.Equal("1000", World.Text("goldText"));
		World.Click("btnOkMission");
		Assert.False(World.Find("panelQuestDaily").activeSelf);
		Assert.False(World.Find("quest").activeSelf);
		Lobby();
		Assert.False(World.Find("quest").activeSelf);
	}

	[Fact]
	public void J20_AchievementBecomesClaimableIsReportedAndPaysCrystals()
	{
		Start();
		Constants.SaveAchievement1(8);
		Engine.Step();
		Assert.Equal(1, PlayerPrefs.GetInt("claim8"));
		// A signed-in player's achievement is reported at 100 with a placeholder id, and the claim
		// flag is saved before the panel is opened.
		Assert.Equal(100, Social.TestAchievements["YOUR_ACHIEVEMENT_ID_8"]);
		Assert.Equal("1", World.Text("indexNotification"));
		World.Click("btnArchiement");
		Assert.Equal("New reinforcement", World.Text("txtContent8"));
		Assert.Equal("1/1", World.Text("txtProgress8"));
		Assert.Equal("0/1", World.Text("txtProgress1"));
		World.Click("claim8");
		Assert.Equal(10, Constants.GetCrystal());
		Assert.Equal("10", World.Text("txtCrystal"));
		Assert.True(World.Find("complete8").activeSelf);
		Assert.False(World.Find("notification").activeSelf);
		World.Click("btnCloseArchiement");
		Assert.False(World.Find("archiementPanel").activeSelf);
	}

	[Fact]
	public void J21_DataTablesThaiTextsAndDailyBonusDialog()
	{
		// The finally restores English, so later tests do not start with Thai strings.
		Constants.language = "ThaiLan";
		try { Start(); } finally { Constants.language = "English"; }
		Assert.Equal("ต่อสู้", StringLanguage.instance.STR_FIGHT);
		Assert.Equal("หยุดชั่วคราว", StringLanguage.instance.STR_PAUSE);
		LoadJsonQuest.instance.LoadJsonDataQuest("Quest1");
		Assert.Equal("Destroy 20 enemies", LoadJsonQuest.instance.quest.listQuest[0].detail);
		LoadJsonUpgradeItem items = LoadJsonUpgradeItem.instance;
		Assert.Equal(60, items.upgradeMissile.upgrade[4].attack);
		Assert.Equal(0.3f, items.upgradeSupport.upgrade[4].speed);
		Assert.Equal(60, items.upgradeShield.upgrade[4].defend);
		ConfirmDialog dialog = World.Find("ConfirmDialog").GetComponent<ConfirmDialog>();
		// Three rewards fill three slots in order; an aircraft reward shows the plane's name
		// instead of a number.
		dialog.SetInfo(new BonusOption { gold = 500, energy = 20, aircraft = 1 });
		RewardItem[] slots = dialog.itemList;
		Assert.Equal(new[] { "500", "20", "Evil Wings" }, slots.Take(3).Select(r => r.num.text));
		Assert.Same(slots[1].energyIcon, slots[1].icon.sprite);
		Assert.Equal(3, slots.Count(r => r.gameObject.activeSelf));
		dialog.gameObject.SetActive(false);
		dialog.SetInfo(new BonusOption { gold = 1, crystal = 2, missle = 3, support = 4, shield = 5 });
		Assert.Equal(5, slots.Count(r => r.gameObject.activeSelf));
	}

	[Theory]
	[InlineData(8, 2, 500)]
	public void LevelBandSetsMissionCountAndRewardTier(int level, int count, int gold)
	{
		Start(level);
		Assert.Equal(count, Constants.todayMissions.Select(m => m.missionTemplate.type).Distinct().Count());
		Counters();
		World.Click("quest");
		Assert.Equal(count, Enumerable.Range(1, 5).Count(i => World.Find("mission" + i).activeSelf));
		World.Click("claimButton");
		Assert.Equal(gold, Constants.GetGold());
		Assert.Equal(gold.ToString(), World.Text("goldText"));
	}

	[Fact]
	public void SignedOutAchievementStaysLocalAndAClaimedRowStaysDone()
	{
		// With no account file, the achievement is not reported, and saving it twice still leaves
		// progress at 1 in slot 8.
		Start(prefs: () => Environment.SetEnvironmentVariable("ACCOUNT_FILE", "no-account.json"));
		Constants.SaveAchievement1(9);
		Constants.SaveAchievement1(9);
		Engine.Step();
		Assert.Empty(Social.TestAchievements);
		Assert.Equal(1, Constants.GetAchievementProcess(8));
		Lobby();
		Assert.Equal("1", World.Text("indexNotification"));
		World.Click("btnArchiement");
		World.Click("claim9");
		World.Click("btnCloseArchiement");
		World.Click("btnArchiement");
		Assert.True(World.Find("complete9").activeSelf);
		Assert.False(World.Find("claim9").activeSelf);
		// Closing and reopening the panel keeps the claimed row done, and one claim is counted for
		// the day.
		Assert.Equal(1, Constants.achievementRewardGetToday);
	}
}
