using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: RestoreTimeZone]

// Each test leaves the process time zone as it found it.
public class RestoreTimeZoneAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
	string tz;
	public override void Before(System.Reflection.MethodInfo test) => tz = System.Environment.GetEnvironmentVariable("TZ");
	public override void After(System.Reflection.MethodInfo test)
	{
		System.Environment.SetEnvironmentVariable("TZ", tz);
		System.TimeZoneInfo.ClearCachedData();
	}
}

// Loads the game's scenes through the host's builders, as the start does.
public static class World
{
	// A fresh process: the engine, the stand-ins (with stubs/account.json, on Android), and the game's statics that outlive Engine.Reset.
	public static void Reset()
	{
		ClockHour(12);
		System.Environment.SetEnvironmentVariable("ACCOUNT_FILE", null);
		System.Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
		Engine.Reset();
		StandIn.TestReset();
		Scenes.Register();
		Constants.isLoadAchievement = Constants.isReduce10Percent = Constants.isX2Reward = Constants.LevelFull = false;
		Constants.isCheckFollow = Constants.isShareFromCaptureScreenShot = false;
		Constants.goToMainMenuSceneTime = 0;
		Constants.TypeTabTop = 0;
		Constants.currentPlane.Value = 1;
		ParaSocial.timeCountNow = ParaSocial.timeCountNowSpin = ParaSocial.timeCountUpgrade = 0;
		ParaSocial.giftNumberOfTime = ParaSocial.highScore = 0;
		ParaSocial.rankCurrPlayer = 99;
		ParaSocial.processCountTime = true;
		ParaSocial.sendGift = ParaSocial.hasReceiveGift = ParaSocial.checkLeaderBoardSpecial = false;
		ParaSocial.id_fb = ParaSocial.name_player = "";
		PlayerPrefController.LoadToday();
	}

	// The device clock shows this local hour (the time zone moves; the free-energy windows read DateTime.Now).
	public static void ClockHour(int hour)
	{
		int offset = (hour - System.DateTime.UtcNow.Hour + 36) % 24 - 12;
		System.Environment.SetEnvironmentVariable("TZ", "Etc/GMT" + (offset > 0 ? "-" : "+") + System.Math.Abs(offset));
		System.TimeZoneInfo.ClearCachedData();
	}

	public static void Boot(float seconds = 4f)
	{
		Reset();
		Scenes.Start(seconds);
		CloseOffer();
	}

	// The menu may open a message and an offer (first purchase or VIP, at random) on a visit; the user closes them first.
	public static void CloseOffer()
	{
		Ok();
		foreach (string b in new[] { "ClickCloseFirstIAP", "ClickCloseVip" }) if (Find(b) != null && Find(b).activeInHierarchy) Click(b);
	}

	public static GameObject Find(string name) => Build.Find(name);

	public static void Click(string name)
	{
		Assert.True(Build.Press(Find(name).GetComponent<Button>()), "button " + name);
		Engine.Step();
	}

	// The user reads the message dialog, when one is open, and presses its OK.
	public static void Ok()
	{
		if (Find("panelDialog").activeInHierarchy) Click("btnOk");
	}

	public static string Text(string name) => Find(name).GetComponent<Text>().text;

	public static bool Logged(string part) => Engine.Logs.Any(l => l.Contains(part));
}
