/*
 * Plain data types for daily missions: a template gives a mission type, a target number and a
 * description; an info pairs a template and its list index with a done count; and a reward
 * template holds gold and crystal amounts. Progress is not added up here, because UpdateProgress
 * copies the matching per-day counter from Constants into doneCount.
 */
using UnityEngine;
public class DailyMissionTemplate {
	public int type;
	public int number;
	public string description;
	public DailyMissionTemplate() {
		this.type = 0;
		this.number = 0;
		this.description = string.Empty;
	}
	public DailyMissionTemplate(DailyMissionTemplate other) {
		this.type = other.type;
		this.number = other.number;
		this.description = other.description;
	}
}

public class DailyMissionInfo {
	public int templateIndex;
	public DailyMissionTemplate missionTemplate;
	public int doneCount;
	public DailyMissionInfo() {
		this.templateIndex = -1;
		this.missionTemplate = new DailyMissionTemplate ();
		this.doneCount = 0;
	}
	public DailyMissionInfo
	(DailyMissionTemplate template, int index ) {
		this.templateIndex = index;
		this.missionTemplate = template;
		this.doneCount = 0;
	}
	public bool isCompleted() {
		// A mission is done once the count reaches the target, for example 5 of 5; the
		// parameterless info has a target of 0 and so reads as completed.
		if (this.doneCount >= this.missionTemplate.number) {
			return true;
		}
		return false;
	}
	public void UpdateProgress() {
		// Types without a case leave doneCount as it was.
		switch ((DailyMissionType)missionTemplate.type) {
		case DailyMissionType.DestroyEnemy:
			doneCount = Constants.enemyDestroyedToday;
			break;
		case DailyMissionType.DropEnergy:
			doneCount = Constants.isDropEngineToZeroToday;
			break;
		case DailyMissionType.GetAchievementReward:
			doneCount = Constants.achievementRewardGetToday;
			break;
		case DailyMissionType.GetDailyOffer:
			doneCount = Constants.isGetBonusToday;
			break;
		case DailyMissionType.InviteFriend:
			doneCount = Constants.socialFriendInviteToday;
			break;
		case DailyMissionType.OpenOnlineGift:
			// The online-gift counter is cast to int before it is stored.
			doneCount = (int)Constants.onlineGiftOpenedToday;
			break;
		case DailyMissionType.PlayAMission:
			doneCount = Constants.levelCompleteToday;
			break;
		case DailyMissionType.TakeSpaceshipScreenshot:
			doneCount = Constants.screenshotTakenToday;
			break;
		case DailyMissionType.ShareSocial:
			doneCount = Constants.socialShareToday;
			break;
		case DailyMissionType.UpgradeSpaceship:
			doneCount = Constants.upgradeShipToday;
			break;
		case DailyMissionType.UseEnergy:
			doneCount = Constants.energyUsedToday;
			break;
		}
	}
}
public class DailyMissionRewardTempalte {
	public int missionNum;
	public int gold;
	public int crystal;
	public DailyMissionRewardTempalte () {
		
	}
}
