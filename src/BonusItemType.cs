/// <summary>
/// Kinds of bonus reward item, valued from zero in declaration order.
/// </summary>
public enum BonusItemType
{
	gold,
	crystal,
	missle,
	support,
	shield,
	energy, //day 7
	aircraft, //day 14
}
