using UnityEngine;

// Social links and the online-gift, free-spin and upgrade timers shared across scenes.
public static class ParaSocial
{
	public static string LINK_ANDROID = " https://play.google.com/store/apps/details?id=" + Application.identifier;
	public const string LINK_CAPTION = "Space Shooter";
	public const string LINK_DESCRIPTION = "Join me to fight the alien invasion!";
	public const string URLIMAGE = "https://images.example/android.png";
	public const string URL1FB = "https://graph.facebook.com/";
	public const string URL2FB = "/picture?type=large";
	public const string URL_SAVE_IMG = "/avatar";

	public static int highScore;
	public static string id_fb = "";
	public static string name_player = "";

	public static bool checkLeaderBoardSpecial;
	public static int rankNow;
	public static int rankTmp;
	// 99 means no rank stored yet.
	public static int rankCurrPlayer = 99;

	// Six gifts (0 to NUMBER_GIFT); TIME_GIFT holds the wait in seconds before each.
	public const int NUMBER_GIFT = 5;
	public static float[] TIME_GIFT = { 300, 600, 900, 1800, 2700, 3600 };
	public static float timeCountNow;
	public static int giftNumberOfTime;
	public static bool processCountTime = true;
	public static bool sendGift;
	public static bool hasReceiveGift;

	public static float TIME_SPIN = 3600;
	public static float timeCountNowSpin;

	// Upgrade time in seconds by the plane's current level; its length is the top level.
	public static int[] TIME_UPGRADE = { 60, 120, 300, 600, 900, 1200, 1800, 2700, 3600, 5400 };
	public static float timeCountUpgrade;
}
