/// <summary>
/// Popup kinds with explicit values; 4 is skipped and 0 matches none.
/// </summary>
public enum TYPE_POPUP
{
	NOT_ENOUGH_GOLD = 1,
	NOT_ENOUGH_CRYSTAL = 2,
	NOT_ENOUGH_ITEM = 3,
	WATCH_VIDEO = 5
}
