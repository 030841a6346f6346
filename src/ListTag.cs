/*
 * Holds the tag strings the game compares against GameObject tags, gathered in one static class so
 * code can refer to a named field instead of repeating the literal.
 */
using UnityEngine;

/// <summary>
/// The fields are static readonly rather than const, so they are not compile-time constants and
/// can't serve as switch case labels; compare them with == or CompareTag. Each value must match a
/// tag defined in the project exactly.
/// </summary>
public static class ListTag {
	public static readonly string TAG_DANDICH = "dandich";
	public static readonly string TAG_DANDICH2 = "dandich2";
	public static readonly string TAG_DANDICH3 = "dandich3";
	public static readonly string TAG_ENEMY = "enemy";
	public static readonly string TAG_ITEM3 = "itemdan3";
	public static readonly string TAG_ITEM5 = "itemdan5";
	public static readonly string TAG_ITEM6 = "itemdan6";
	public static readonly string TAG_ITEMCRYSTAL = "itemcrystal";
	public static readonly string TAG_ITEMGOLD = "gold";
	public static readonly string TAG_ITEMSHIELD = "itemshield";
	public static readonly string TAG_ITEMSPEED = "itemspeedatt";
	public static readonly string TAG_ITEMDESTROY = "itemdestroyall";
	public static readonly string TAG_ITEMENERGY = "itemenery";
	public static readonly string TAG_BOSS1 = "boss1";
	public static readonly string TAG_BOSS2 = "boss2";
	public static readonly string TAG_BOSS3 = "boss3";
	public static readonly string TAG_BOSS4 = "boss4";
	public static readonly string TAG_MINIBOSS = "subboss";
	public static readonly string TAG_CAPTAIN = "captian";
	public static readonly string TAG_DANTA = "danta";
	public static readonly string TAG_DANTA2 = "danta2";
	public static readonly string TAG_DAN3 = "dan3";
	public static readonly string TAG_DAN5 = "dan5";
	public static readonly string TAG_DAN6 = "dan6";
	public static readonly string TAG_DANTA26 = "danta26";
	public static readonly string TAG_SHIELD = "shield";
	/// <summary>
	/// Unity tag comparisons are case-sensitive, so this value keeps the capital P of Unity's
	/// built-in Player tag.
	/// </summary>
	public static readonly string TAG_PLAYER = "Player";
	public static readonly string TAG_BULLET9 = "bullet9";
}
