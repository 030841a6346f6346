/*
 * Registers and starts the scenes, then reads standard input one line at a time and drives the
 * engine with each line. The first word picks the action and the rest of the line is its argument.
 * Most commands step the engine once after acting, while wait runs it for a span of game time. An
 * exception thrown by a command is printed, and the loop goes on with the next line. Buttons,
 * fields and texts are looked up by object name in Build's registry, with GameObject.Find as a
 * fallback.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The start: boots the game like Unity would, then plays stdin commands (click, wait, key, text, type, away, drag, release, scene, quit).
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Scenes.Start();
		string line;
		// The loop ends at the end of input, when ReadLine gives null, or once the engine asks to
		// quit.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// At most two parts, so the argument keeps its inner spaces: "type name hello world"
			// gives "type" and "name hello world".
			string[] p = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0) continue;
			string arg = p.Length > 1 ? p[1].Trim() : "";
			try
			{
				if (p[0] == "quit") break;
				else if (p[0] == "click") Click(arg);
				else if (p[0] == "wait") Wait(float.Parse(arg, CultureInfo.InvariantCulture));
				else if (p[0] == "key") { Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); Engine.Step(); }
				else if (p[0] == "text") Text(arg);
				else if (p[0] == "type") Type(arg);
				else if (p[0] == "away") { Engine.Focus(false); Engine.Pause(true); Engine.Pause(false); Engine.Focus(true); Engine.Step(); }
				else if (p[0] == "drag") { float[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); Engine.Drag(xy[0], xy[1]); Engine.Step(); }
				else if (p[0] == "release") { Engine.Release(); Engine.Step(); }
				else if (p[0] == "scene") { Engine.LoadScene(arg); Engine.Step(); }
				else Console.WriteLine("unknown command: " + p[0]);
			}
			catch (Exception e) { Console.WriteLine("error: " + e); }
		}
		// Reached after quit, at the end of input or on a quit request, so the engine gets its
		// shutdown call.
		Engine.Quit();
	}

	// Game time runs ahead of the clock, but 10 ms of real time pass per 0.1 s, so HTTP replies (real requests) arrive meanwhile.
	static void Wait(float seconds)
	{
		// Each step is at most 0.1 s, so wait 0.25 runs 0.1, 0.1 and then about 0.05.
		for (float t = 0; t < seconds && !Engine.QuitRequested; t += 0.1f)
		{
			Engine.Run(Math.Min(0.1f, seconds - t));
			System.Threading.Thread.Sleep(10);
		}
	}

	static void Click(string name)
	{
		// Registry order is creation order, so among active buttons of the same name the one built
		// last is pressed. If a cover refuses the press, the engine is not stepped.
		Button b = Build.All.Where(g => g != null && g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).LastOrDefault(x => x != null);
		if (b == null && GameObject.Find(name) != null) b = GameObject.Find(name).GetComponent<Button>();
		if (b == null) Console.WriteLine("no active button named " + name);
		else if (Build.Press(b)) Engine.Step();
	}

	static void Type(string arg)
	{
		// With no text after the field name, the field is cleared to "". The text is set directly,
		// without an engine step.
		string[] a = arg.Split(new[] { ' ' }, 2);
		InputField field = Build.Find(a[0])?.GetComponent<InputField>();
		if (field == null) Console.WriteLine("no input field named " + a[0]);
		else field.text = a.Length > 1 ? a[1] : "";
	}

	// Rows of a list share a name: each active one is printed.
	static void Text(string name)
	{
		GameObject[] rows = Build.All.Where(g => g != null && g.name == name && g.activeInHierarchy).ToArray();
		// With one active match or none, Build.Find is used instead, which can also return an
		// inactive registered object.
		foreach (GameObject go in rows.Length > 1 ? rows : new[] { Build.Find(name) })
		{
			// Reads by reflection the first component with a non-null text property or field, so
			// any component type that has text works.
			object text = go == null ? null : go.GetComponents<Component>()
				.Select(c => c.GetType().GetProperty("text")?.GetValue(c) ?? c.GetType().GetField("text")?.GetValue(c)).FirstOrDefault(v => v != null);
			Console.WriteLine(text != null ? name + ": " + text : "no text object named " + name);
		}
	}
}
