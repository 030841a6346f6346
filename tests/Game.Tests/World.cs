using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the game's scenes through the host's builders, as the start does.
public static class World
{
	public static void Reset()
	{
		Engine.Reset();
		StandIn.TestReset();
		Scenes.Register();
		Constants.isLoadAchievement = false;
		PlayerPrefController.LoadToday();
	}

	public static void Boot(float seconds = 4f)
	{
		Reset();
		Scenes.Start(seconds);
	}

	public static GameObject Find(string name) => Build.Find(name);

	public static void Click(string name)
	{
		Assert.True(Engine.Click(Find(name).GetComponent<Button>()), "button " + name);
		Engine.Step();
	}

	public static string Text(string name) => Find(name).GetComponent<Text>().text;

	public static bool Logged(string part) => Engine.Logs.Any(l => l.Contains(part));
}
