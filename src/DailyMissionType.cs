/// <summary>
/// Mission kinds number from zero in listed order; add new ones last.
/// </summary>
public enum DailyMissionType
{
	/* The general types of daily missions */
	InviteFriend,
	ShareSocial,
	PlayAMission,
	GetDailyOffer,
	DestroyEnemy,
	UpgradeSpaceship,
	GetAchievementReward,
	UseEnergy,
	TakeSpaceshipScreenshot,
	DropEnergy,
	OpenOnlineGift
}
