/*
 * LoadToday compares the saved day stamp with today's date, zeroes every day counter when they
 * differ, then copies the counters into Constants. The save paths write them back: on pause and
 * quit through SaveMissionToPlayerPrefs, and through SaveMissionData right after missions are
 * made, which also stamps the day. The mission list itself is written only once
 * Constants.isMissionLoaded is set.
 */
using System;
using UnityEngine;

// Keeps today's missions, the day's counters and the once-a-day flags; a new date starts a new day.
public class PlayerPrefController : Singleton<PlayerPrefController>
{
	/// <summary>
	/// These keys are zeroed on a new day. Some, such as the share and energy flags, are reset here
	/// but not read into Constants by LoadToday.
	/// </summary>
	static readonly string[] dayKeys = {
		"getTodayMissionReward", "socialFriendInviteToday", "socialShareToday", "levelCompleteToday",
		"isGetBonusToday", "enemyDestroyedToday", "upgradeShipToday", "achievementRewardGetToday",
		"energyUsedToday", "screenshotTakenToday", "isDropEngineToZeroToday", "onlineGiftOpenedToday",
		"receive50Energy1", "receive50Energy2", "shareFb", "shareFbImage", "shareTwitter", "shareTwitterImage"
	};

	static string Today()
	{
		// Local date as yyyyMMdd text, so the day turns at local midnight and the comparison is
		// plain string equality.
		return DateTime.Now.ToString("yyyyMMdd");
	}

	// Reads the day's saved state, as at the game's start; missions load again after it.
	public static void LoadToday()
	{
		// On a first run the default empty stamp never matches, so every key starts at zero.
		if (PlayerPrefs.GetString("missionDay", string.Empty) != Today())
		{
			PlayerPrefs.SetString("missionDay", Today());
			PlayerPrefs.SetInt("hasTodayMission", 0);
			foreach (string key in dayKeys)
			{
				PlayerPrefs.SetInt(key, 0);
			}
		}
		// Cleared so that saves skip the mission list until missions are loaded again.
		Constants.isMissionLoaded = false;
		Constants.getTodayMissionReward = PlayerPrefs.GetInt("getTodayMissionReward", 0);
		Constants.socialFriendInviteToday = PlayerPrefs.GetInt("socialFriendInviteToday", 0);
		Constants.socialShareToday = PlayerPrefs.GetInt("socialShareToday", 0);
		Constants.levelCompleteToday = PlayerPrefs.GetInt("levelCompleteToday", 0);
		Constants.isGetBonusToday = PlayerPrefs.GetInt("isGetBonusToday", 0);
		Constants.enemyDestroyedToday = PlayerPrefs.GetInt("enemyDestroyedToday", 0);
		Constants.upgradeShipToday = PlayerPrefs.GetInt("upgradeShipToday", 0);
		Constants.achievementRewardGetToday = PlayerPrefs.GetInt("achievementRewardGetToday", 0);
		Constants.energyUsedToday = PlayerPrefs.GetInt("energyUsedToday", 0);
		Constants.screenshotTakenToday = PlayerPrefs.GetInt("screenshotTakenToday", 0);
		Constants.isDropEngineToZeroToday = PlayerPrefs.GetInt("isDropEngineToZeroToday", 0);
		Constants.onlineGiftOpenedToday.Value = PlayerPrefs.GetInt("onlineGiftOpenedToday", 0);
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Saves only when going into pause, not on resume.
		if (pauseStatus)
		{
			SaveMissionToPlayerPrefs();
		}
	}

	void OnApplicationQuit()
	{
		SaveMissionToPlayerPrefs();
	}

	// Right after today's missions are generated.
	public void SaveMissionData()
	{
		// Stamping the day here stops a later LoadToday on the same day from wiping these
		// missions.
		PlayerPrefs.SetString("missionDay", Today());
		SaveMissions();
		PlayerPrefs.Save();
	}

	public void SaveMissionToPlayerPrefs()
	{
		if (Constants.isMissionLoaded)
		{
			SaveMissions();
		}
		// The counters are written every time, whether or not missions are loaded.
		PlayerPrefs.SetInt("getTodayMissionReward", Constants.getTodayMissionReward);
		PlayerPrefs.SetInt("socialFriendInviteToday", Constants.socialFriendInviteToday);
		PlayerPrefs.SetInt("socialShareToday", Constants.socialShareToday);
		PlayerPrefs.SetInt("levelCompleteToday", Constants.levelCompleteToday);
		PlayerPrefs.SetInt("isGetBonusToday", Constants.isGetBonusToday);
		PlayerPrefs.SetInt("enemyDestroyedToday", Constants.enemyDestroyedToday);
		PlayerPrefs.SetInt("upgradeShipToday", Constants.upgradeShipToday);
		PlayerPrefs.SetInt("achievementRewardGetToday", Constants.achievementRewardGetToday);
		PlayerPrefs.SetInt("energyUsedToday", Constants.energyUsedToday);
		PlayerPrefs.SetInt("screenshotTakenToday", Constants.screenshotTakenToday);
		PlayerPrefs.SetInt("isDropEngineToZeroToday", Constants.isDropEngineToZeroToday);
		PlayerPrefs.SetInt("onlineGiftOpenedToday", Constants.onlineGiftOpenedToday.Value);
		PlayerPrefs.Save();
	}

	void SaveMissions()
	{
		// Writes the count plus two keys per index: three missions write
		// dailymissionList0TemplateIndex through dailymissionList2DoneCount.
		PlayerPrefs.SetInt("dailymissionNo", Constants.todayMissions.Length);
		for (int i = 0; i < Constants.todayMissions.Length; i++)
		{
			PlayerPrefs.SetInt("dailymissionList" + i + "TemplateIndex", Constants.todayMissions[i].templateIndex);
			PlayerPrefs.SetInt("dailymissionList" + i + "DoneCount", Constants.todayMissions[i].doneCount);
		}
	}
}
