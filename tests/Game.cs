using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using com.games.apps.main;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host example does: a fresh start (the game's statics and the activity as a
/// new process has them, a PlayerPrefs file of the test's own), frames, and the messages buttons send.
/// </summary>
static class Game
{
	public static string Prefs;

	/// <summary>The game's static fields as they are before anything runs (all of them plain values).</summary>
	static readonly Dictionary<FieldInfo, object> statics = typeof(MainMenu).Assembly.GetTypes()
		.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
		.Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));

	public static void Start(string prefs = "", string scene = "splashScene")
	{
		foreach (var field in statics) field.Key.SetValue(null, field.Value);
		MainPanelActivity.ctx = new MainPanelActivity();
		if (Prefs != null) File.Delete(Prefs);
		Prefs = Path.GetTempFileName();
		File.WriteAllText(Prefs, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Prefs);
		Environment.SetEnvironmentVariable("WWW_HOST", null);
		Engine.Output = TextWriter.Null;
		Engine.Start(scene);
		Frame();
	}

	/// <summary>The menu, with the policy already accepted.</summary>
	public static void Menu(string prefs = "")
	{
		Start("int PolicyAccepted = 1\n" + prefs);
	}

	/// <summary>gameScene in a mode, reached from the menu through the garage.</summary>
	public static void Drive(int mode = 1, string prefs = "")
	{
		Menu(prefs);
		Tap("UI Root", "mode" + mode);
		Tap("UI Root", "Clicked_Exit");
		Assert.Equal("gameScene", Application.loadedLevelName);
	}

	/// <summary>A frame; after a scene load one more, so the new scene has started. No script may throw.</summary>
	public static void Frame()
	{
		int loaded = Engine.levelsLoaded;
		Engine.Frame();
		if (Engine.levelsLoaded != loaded) Engine.Frame();
		Assert.Empty(Engine.Errors);
	}

	public static void Wait(float seconds)
	{
		Engine.Wait(seconds);
		Assert.Empty(Engine.Errors);
	}

	public static void Tap(string target, string method, string button = null)
	{
		Find(target).SendMessage(method, button == null ? null : Find(button));
		Frame();
	}

	public static void Key(KeyCode key, bool down = true)
	{
		Engine.Key(key, down);
		Frame();
	}

	public static GameObject Find(string path) { return GameObject.Find(path); }
	public static bool Shown(string path) { return Find(path) != null; }
	public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
	public static string Sprite(string path) { return Find(path).GetComponent<UISprite>().spriteName; }
	public static float Fill(string path) { return Find(path).GetComponent<UISprite>().fillAmount; }
	public static int Int(string key) { return PlayerPrefs.GetInt(key); }
	public static List<string> Calls { get { return MainPanelActivity.ctx.Calls; } }
	public static List<string> Reports { get { return Engine.Reports; } }
	public static T Script<T>(string path) where T : Component { return Find(path).GetComponent<T>(); }
	public static Rigidbody Car { get { return Script<Rigidbody>("BigFoot"); } }
}
