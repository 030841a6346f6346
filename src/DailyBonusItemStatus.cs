/// <summary>
/// Claim status of a bonus item; claimed is the zero default.
/// </summary>
public enum DailyBonusItemStatus
{
	claimed,
	readyToClaim,
	notClaim
}
