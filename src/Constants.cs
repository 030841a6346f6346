/*
 * Holds the game's shared static state: SecureInt values for the wallet, items, plane and run
 * results; plain flags and counters for gameplay, social and daily missions; and Get/Set pairs
 * over PlayerPrefs keys with their defaults. Wallet and item values are read from PlayerPrefs
 * once, when the class is first used. After that they change only in memory until a Save or Set
 * call writes them. The static constructor then calls PlayerPrefController.LoadToday.
 * SaveAchievement1 moves an achievement one step, marks it claimable when it completes and reports
 * it to the menu and to the platform's game service.
 */
using UnityEngine;

// Game-wide state: runtime values, and getters/setters of what is kept in PlayerPrefs.
public static class Constants
{
	// Wallet and items (runtime copies; Save*/Set* keep them).
	public static readonly SecureInt lastCoin = new SecureInt(GetGold());
	/// <summary>
	/// Static initializers run in text order before the static constructor body, so these reads
	/// happen before LoadToday.
	/// </summary>
	public static readonly SecureInt lastCrystal = new SecureInt(GetCrystal());
	public static readonly SecureInt energyToPlay = new SecureInt(GetEnergy());
	public static readonly SecureInt totalRocketClick = new SecureInt(GetRocket());
	public static readonly SecureInt totalSupportClick = new SecureInt(GetSupport());
	public static readonly SecureInt totalShieldClick = new SecureInt(GetShield());
	public static readonly SecureInt levelMissile = new SecureInt(GetLevelMissile());
	/// <summary>
	/// Upgrade levels start at 1 and item counts at 0 for a new player.
	/// </summary>
	public static readonly SecureInt levelSupport = new SecureInt(GetLevelSupport());
	public static readonly SecureInt levelShield = new SecureInt(GetLevelShield());

	// Selected plane (1-based) and its stats, current level, run results.
	public static readonly SecureInt currentPlane = new SecureInt(1);
	public static readonly SecureInt attackPlane = new SecureInt(0);
	public static readonly SecureInt defendPlane = new SecureInt(0);
	public static readonly SecureInt energyPlane = new SecureInt(0);
	public static readonly SecureInt currentLevel = new SecureInt(1);
	public static readonly SecureInt currentCoin = new SecureInt(0);
	public static readonly SecureInt currentCrystal = new SecureInt(0);
	public static readonly SecureInt currentScore = new SecureInt(0);
	public static readonly SecureInt dmgRocket = new SecureInt(0);
	public static readonly SecureInt dmgSupport = new SecureInt(0);
	public static readonly SecureInt totalHit = new SecureInt(0);

	public static bool PlaneFull;
	public static bool LevelFull;
	public static bool isShowAnim;
	public static bool isShowUpgrade;
	public static bool isShowSpinWheel;
	public static bool isReduce10Percent;
	public static RewardedAdsType TypeTabTop;
	/// <summary>
	/// This is a copy taken when the class initializes; SetCountSpin writes only PlayerPrefs and
	/// does not change this field.
	/// </summary>
	public static int countSpin = GetCountSpin();
	public static int goToMainMenuSceneTime;
	public static string language = "English";

	// Social flags.
	public static bool isCheckLike;
	public static bool isCheckFollow;
	public static bool isShareFromCaptureScreenShot;
	public static bool isX2Reward;

	// Gameplay state.
	public static bool isFire;
	public static bool isGamePaused;
	public static bool isMoveMap;
	public static bool isRestartFire;
	public static bool isTutorialPause;
	public static bool won;
	public static bool lose;
	public static float shakeDuration;
	public static int boss3State;
	public static int boss4State;
	public static int countBoss;
	public static int countMiniBoss;
	public static int delayBossAtt;

	// Achievements.
	public static int countNotifiAchievement;
	public static bool isLoadAchievement;

	// Daily missions and the day's counters (PlayerPrefController keeps them per day).
	public static DailyMissionInfo[] todayMissions = new DailyMissionInfo[0];
	public static bool isMissionLoaded;
	public static int getTodayMissionReward;
	public static int socialFriendInviteToday;
	public static int socialShareToday;
	public static int levelCompleteToday;
	public static int isGetBonusToday;
	public static int enemyDestroyedToday;
	public static int upgradeShipToday;
	public static int achievementRewardGetToday;
	public static int energyUsedToday;
	public static int screenshotTakenToday;
	public static int isDropEngineToZeroToday;
	/// <summary>
	/// This day counter is a SecureInt, while the other day counters are plain ints.
	/// </summary>
	public static readonly SecureInt onlineGiftOpenedToday = new SecureInt(0);

	/// <summary>
	/// type is the DailyMissionType cast to int, and number is the target count, such as 100
	/// enemies for DestroyEnemy.
	/// </summary>
	public static DailyMissionTemplate[] dailyMissionTempList = {
		new DailyMissionTemplate { type = (int)DailyMissionType.InviteFriend, number = 1, description = "Invite 1 friend" },
		new DailyMissionTemplate { type = (int)DailyMissionType.ShareSocial, number = 1, description = "Share the game 1 time" },
		new DailyMissionTemplate { type = (int)DailyMissionType.PlayAMission, number = 3, description = "Complete 3 levels" },
		new DailyMissionTemplate { type = (int)DailyMissionType.DestroyEnemy, number = 100, description = "Destroy 100 enemies" },
		new DailyMissionTemplate { type = (int)DailyMissionType.UpgradeSpaceship, number = 1, description = "Upgrade a spaceship" },
		new DailyMissionTemplate { type = (int)DailyMissionType.GetAchievementReward, number = 1, description = "Claim 1 achievement reward" },
		new DailyMissionTemplate { type = (int)DailyMissionType.UseEnergy, number = 30, description = "Use 30 energy" },
		new DailyMissionTemplate { type = (int)DailyMissionType.TakeSpaceshipScreenshot, number = 1, description = "Take 1 spaceship screenshot" },
		new DailyMissionTemplate { type = (int)DailyMissionType.OpenOnlineGift, number = 2, description = "Open 2 online gifts" },
	};

	// Reward tiers for 2, 3, 4 and 5 missions.
	public static DailyMissionRewardTempalte[] dailyMissionRewardTempList = {
		new DailyMissionRewardTempalte { missionNum = 2, gold = 500, crystal = 2 },
		new DailyMissionRewardTempalte { missionNum = 3, gold = 1000, crystal = 4 },
		new DailyMissionRewardTempalte { missionNum = 4, gold = 1500, crystal = 6 },
		new DailyMissionRewardTempalte { missionNum = 5, gold = 2000, crystal = 10 },
	};

	static Constants()
	{
		// This runs after every field initializer above, so LoadToday starts with todayMissions as
		// an empty array, and any field it sets replaces that field's initial value.
		PlayerPrefController.LoadToday();
	}

	// Wallet.
	public static void AddCoin(int n) { lastCoin.Value += n; }
	public static void AddCrystal(int n) { lastCrystal.Value += n; }
	public static void AddEnergy(int n) { energyToPlay.Value += n; }
	/// <summary>
	/// AddCoin(50) on 100 makes 150 in memory only; PlayerPrefs keeps 100 until SaveCoin runs.
	/// </summary>
	public static void SaveCoin() { SetGold(lastCoin.Value); }
	public static void SaveCrystal() { SetCrystal(lastCrystal.Value); }
	public static void SaveEnergy() { SetEnergy(energyToPlay.Value); }
	public static int GetGold() { return PlayerPrefs.GetInt("gold", 0); }
	public static void SetGold(int v) { PlayerPrefs.SetInt("gold", v); }
	public static int GetCrystal() { return PlayerPrefs.GetInt("crystal", 0); }
	public static void SetCrystal(int v) { PlayerPrefs.SetInt("crystal", v); }
	/// <summary>
	/// A new player starts with 100 energy.
	/// </summary>
	public static int GetEnergy() { return PlayerPrefs.GetInt("energy", 100); }
	public static void SetEnergy(int v) { PlayerPrefs.SetInt("energy", v); }

	// Planes (0-based index; plane 1 is always open).
	public static int GetLockPlane(int i) { return PlayerPrefs.GetInt("lockPlane" + i, i == 0 ? 1 : 0); }
	/// <summary>
	/// Plane 1's key is lockPlane0, and only that key defaults to 1.
	/// </summary>
	public static void SetLockPlane(int i, int v) { PlayerPrefs.SetInt("lockPlane" + i, v); }
	/// <summary>
	/// Every plane's level defaults to 1.
	/// </summary>
	public static int GetLevelPlane(int i) { return PlayerPrefs.GetInt("levelPlane" + i, 1); }
	public static void SetLevelPlane(int i, int v) { PlayerPrefs.SetInt("levelPlane" + i, v); }
	/// <summary>
	/// 0 means no plane is being upgraded; any other value is a 1-based plane id.
	/// </summary>
	public static int GetPlaneUpgrading() { return PlayerPrefs.GetInt("planeUpgrading", 0); }
	public static void SetPlaneUpgrading(int id) { PlayerPrefs.SetInt("planeUpgrading", id); }

	// Name of the plane being upgraded, "" when none is.
	public static string GetNamePlaneUpgrade()
	{
		int id = GetPlaneUpgrading();
		// id 3 reads namePlane[2].
		return id == 0 ? string.Empty : LoadJsonUpgrade.instance.namePlane[id - 1];
	}

	// Levels and scores.
	public static int GetLevelCompleted() { return PlayerPrefs.GetInt("levelCompleted", 0); }
	public static void SetLevelCompleted(int v) { PlayerPrefs.SetInt("levelCompleted", v); }
	public static int GetLevelStar(int i) { return PlayerPrefs.GetInt("levelStar" + i, 0); }
	public static void SetLevelStar(int i, int v) { PlayerPrefs.SetInt("levelStar" + i, v); }
	/// <summary>
	/// A best score is kept per index, as highScore0, highScore1 and so on, beside a separate
	/// total.
	/// </summary>
	public static int GetHighScore(int i) { return PlayerPrefs.GetInt("highScore" + i, 0); }
	public static void SetHighScore(int i, int v) { PlayerPrefs.SetInt("highScore" + i, v); }
	public static int GetTotalHighScore() { return PlayerPrefs.GetInt("totalHighScore", 0); }
	public static void SetTotalHighScore(int v) { PlayerPrefs.SetInt("totalHighScore", v); }

	public static int GetStar()
	{
		int star = 0;
		// Sums sixty keys, levelStar0 to levelStar59, which match the sixty level buttons
		// SelectLevel builds. Two levels at 3 stars with all the others at 0 give 6.
		for (int i = 0; i < 60; i++)
		{
			star += GetLevelStar(i);
		}
		return star;
	}

	public static void AddScore(int score)
	{
		// Without a VipController the multiplier is 1; with x2Score at 2, AddScore(100) adds 200.
		currentScore.Value += score * (VipController.instance != null ? VipController.instance.x2Score : 1);
	}

	// Items.
	public static int GetRocket() { return PlayerPrefs.GetInt("rocket", 0); }
	public static void SetRocket(int v) { PlayerPrefs.SetInt("rocket", v); }
	public static int GetSupport() { return PlayerPrefs.GetInt("support", 0); }
	public static void SetSupport(int v) { PlayerPrefs.SetInt("support", v); }
	public static int GetShield() { return PlayerPrefs.GetInt("shield", 0); }
	public static void SetShield(int v) { PlayerPrefs.SetInt("shield", v); }
	public static int GetLevelMissile() { return PlayerPrefs.GetInt("levelMissile", 1); }
	public static void SetLevelMissile(int v) { PlayerPrefs.SetInt("levelMissile", v); }
	public static int GetLevelSupport() { return PlayerPrefs.GetInt("levelSupport", 1); }
	public static void SetLevelSupport(int v) { PlayerPrefs.SetInt("levelSupport", v); }
	public static int GetLevelShield() { return PlayerPrefs.GetInt("levelShield", 1); }
	public static void SetLevelShield(int v) { PlayerPrefs.SetInt("levelShield", v); }

	// Combos bought.
	public static int GetBuyComboDW() { return PlayerPrefs.GetInt("buyComboDW", 0); }
	public static void SetBuyComboDW(int v) { PlayerPrefs.SetInt("buyComboDW", v); }
	public static int GetBuyComboSharp() { return PlayerPrefs.GetInt("buyComboSharp", 0); }
	public static void SetBuyComboSharp(int v) { PlayerPrefs.SetInt("buyComboSharp", v); }
	public static int GetBuyComboAll() { return PlayerPrefs.GetInt("buyComboAll", 0); }
	public static void SetBuyComboAll(int v) { PlayerPrefs.SetInt("buyComboAll", v); }

	// Once-a-day flags (reset by PlayerPrefController.LoadToday on a new day).
	public static int GetReceive50Energy1() { return PlayerPrefs.GetInt("receive50Energy1", 0); }
	public static void SetReceive50Energy1(int v) { PlayerPrefs.SetInt("receive50Energy1", v); }
	public static int GetReceive50Energy2() { return PlayerPrefs.GetInt("receive50Energy2", 0); }
	public static void SetReceive50Energy2(int v) { PlayerPrefs.SetInt("receive50Energy2", v); }
	public static int GetShareFb() { return PlayerPrefs.GetInt("shareFb", 0); }
	/// <summary>
	/// Takes no value and always writes 1.
	/// </summary>
	public static void SetShareFb() { PlayerPrefs.SetInt("shareFb", 1); }
	public static int GetShareFbImage() { return PlayerPrefs.GetInt("shareFbImage", 0); }
	public static void SetShareFbImage() { PlayerPrefs.SetInt("shareFbImage", 1); }
	public static int GetShareTwitter() { return PlayerPrefs.GetInt("shareTwitter", 0); }
	public static void SetShareTwitter() { PlayerPrefs.SetInt("shareTwitter", 1); }
	public static int GetShareTwitterImage() { return PlayerPrefs.GetInt("shareTwitterImage", 0); }
	public static void SetShareTwitterImage() { PlayerPrefs.SetInt("shareTwitterImage", 1); }

	// One-time rewards.
	public static int GetLikedFacebook() { return PlayerPrefs.GetInt("likedFacebook", 0); }
	/// <summary>
	/// Writes 1; no method here writes 0 to these keys.
	/// </summary>
	public static void SetLikedFacebook() { PlayerPrefs.SetInt("likedFacebook", 1); }
	public static int GetFollowedTwitter() { return PlayerPrefs.GetInt("followedTwitter", 0); }
	public static void SetFollowedTwitter() { PlayerPrefs.SetInt("followedTwitter", 1); }
	/// <summary>
	/// These are read only; this class has no setter for the invite keys.
	/// </summary>
	public static int GetInviteEnergy() { return PlayerPrefs.GetInt("InviteEnergy", 0); }
	public static int GetInviteGold() { return PlayerPrefs.GetInt("InviteGold", 0); }
	public static int GetInviteCrystal() { return PlayerPrefs.GetInt("InviteCrystal", 0); }

	public static int GetCountSpin() { return PlayerPrefs.GetInt("countSpin", 0); }
	public static void SetCountSpin(int v) { PlayerPrefs.SetInt("countSpin", v); }

	// Achievements: idx is 0-based, id 1-based.
	public static int GetAchievementProcess(int idx) { return PlayerPrefs.GetInt("achievement" + (idx + 1), 0); }

	// One step on achievement id; reaching the table's require makes it claimable and reports it.
	public static void SaveAchievement1(int id)
	{
		// id is 1-based, so id 5 reads table entry 4.
		int require = LoadJsonAchievement.instance.archiement.archiement[id - 1].require;
		// Index id - 1 reads the key "achievement" + id, the same key written below, so id 5 uses
		// achievement5.
		int process = GetAchievementProcess(id - 1);
		// A finished achievement is left alone. Progress therefore stops at require, and this
		// method reaches the claim steps once per id unless the stored progress drops.
		if (process >= require)
		{
			return;
		}
		process++;
		// Progress is written before the completion check, so the completing step is saved too.
		PlayerPrefs.SetInt("achievement" + id, process);
		// With require 3 and stored progress 2, this step makes 3, sets claim5 (for id 5) to 1 and
		// adds one notification.
		if (process == require)
		{
			PlayerPrefs.SetInt("claim" + id, 1);
			countNotifiAchievement++;
			// The menu recheck runs only when a MenuEventListener exists; the claim flag and count
			// are set either way.
			if (MenuEventListener.instance != null)
			{
				MenuEventListener.instance.CheckNotifiAchievement();
			}
			// Android reports to PlayGameServiceManager and iPhone to GameCenterManager; any other
			// platform, the editor included, reports to neither.
			if (Application.platform == RuntimePlatform.Android)
			{
				PlayGameServiceManager.Instance.UpdateAchievement(id);
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				GameCenterManager.Instance.UpdateAchievement(id);
			}
		}
	}

	public static string GetAndroidID()
	{
		// Same source as AdHelper.GetDeviceId.
		return ALLATRO.Sdk.ServiceAuthentication.ServiceAuthenController.Instance.GetDeviceId();
	}
}
