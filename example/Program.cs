// The host example: it plays Unity's part. It starts the game in splashScene, then reads commands,
// one a line, from the keyboard or a piped file, runs frames for them and prints what the
// stand-ins report. Options: --prefs FILE names the PlayerPrefs file; --score-server PORT starts the
// score server stand-in on loopback and points WWW at it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Option values go into environment settings that PlayerPrefs and WWW read later. An unknown
	/// option, or --prefs or --score-server given as the last word with no value, prints usage and
	/// returns 2; otherwise the command loop runs until end of input or quit, then returns 0.
	/// </summary>
	static int Main(string[] args)
	{
		ScoreServer server = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length)
				Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", args[++i]);
			else if (args[i] == "--score-server" && i + 1 < args.Length)
			{
				server = new ScoreServer(int.Parse(args[++i]));
				// args[i] is the port text here, because the ++i above has already moved past the
				// option name.
				Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + args[i]);
			}
			else
			{
				Console.Error.WriteLine("usage: example [--prefs FILE] [--score-server PORT]   (commands on standard input)");
				return 2;
			}
		}
		// The options above are set first, so the first scene's scripts already read the chosen
		// prefs file and score address.
		Engine.Start("splashScene");
		// This first frame, plus one more if a scene was loaded, lets the first scene's scripts
		// run Start before any command arrives.
		Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// A double-quoted run counts as one word without its quotes. For example, `type Name
			// "hello world"` gives three words: type, Name and hello world.
			string[] words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			// Blank lines and lines whose first word starts with # are skipped with no echo and no
			// frame.
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			// Input is echoed only when piped, so a log shows which command produced the output
			// below it.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try
			{
				// Run returns false only for quit, which ends the loop just as end of input does.
				if (!Run(words)) break;
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				// A bad number, an unknown key name or a missing word ends only that command, and
				// no frame runs for it.
				Console.WriteLine("cannot read that command: " + e.Message);
			}
		}
		if (server != null) server.Dispose();
		return 0;
	}

	/// <summary>
	/// Returns false only to stop. Commands that change state fall through to one frame at the end;
	/// wait, show, prefs, help and a missing target return early without one.
	/// </summary>
	static bool Run(string[] words)
	{
		switch (words[0])
		{
			case "tap":
				// The optional fourth word names an object that is passed as the message argument,
				// as a UIButtonMessage click passes its button.
				GameObject target = Find(words[1]), button = words.Length > 3 ? Find(words[3]) : null;
				// Find has already printed which object is missing, so nothing is sent and no
				// frame runs.
				if (target == null || words.Length > 3 && button == null) return true;
				target.SendMessage(words[2], button);
				break;
			case "type":
				GameObject field = Find(words[1]);
				if (field == null) return true;
				// Everything after the label path becomes the text, with the words joined by
				// single spaces.
				field.GetComponent<UILabel>().text = string.Join(" ", words.Skip(2));
				break;
			case "key":
				// Any third word other than "up" counts as a press. The key only counts for the
				// next frame.
				Engine.Key(Enum.Parse<KeyCode>(words[1]), words.Length < 3 || words[2] != "up");
				break;
			case "click":
				// The invariant culture makes "1.5" parse the same way in any locale.
				Engine.Click(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "wait":
				// Wait runs its own frames, seconds times 60 rounded (0.5 gives 30), so no extra
				// frame follows.
				Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				return true;
			case "background":
			case "foreground":
				// Started scripts get OnApplicationPause(true) and OnApplicationFocus(false) for
				// background, and the reverse for foreground.
				Engine.Background(words[0] == "background");
				break;
			case "show":
				// With no path every active object is listed; with a path, only that object and
				// the objects under it.
				if (words.Length == 1) Show(null);
				else if (Find(words[1]) != null) Show(Find(words[1]));
				return true;
			case "prefs":
				// This is the same setting and default that PlayerPrefs uses, so it prints the
				// file the game writes.
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
				if (File.Exists(file)) Console.Write(File.ReadAllText(file));
				return true;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap TARGET METHOD [ARG], type LABEL TEXT, key NAME [up], click X Y, wait SECONDS, background, foreground, show [PATH], prefs, quit");
				return true;
		}
		Frame();
		return true;
	}

	/// <summary>A frame; after a scene load, one more, so that what the player sees has started.</summary>
	static void Frame()
	{
		int loaded = Engine.levelsLoaded;
		Engine.Frame();
		// A load runs at the end of Engine.Frame, so the new scene's objects are awake but their
		// Start only runs at the beginning of the following frame.
		if (Engine.levelsLoaded != loaded) Engine.Frame();
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null) Console.WriteLine("no active object " + path);
		return go;
	}

	/// <summary>The active objects (under top) with what they show.</summary>
	static void Show(GameObject top)
	{
		// The header holds the scene name, game time to two decimals and the time scale.
		Console.WriteLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00") + ", timeScale " + Time.timeScale);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy).ToList())
		{
			string path = o.transform.Path;
			// Matching on the path plus "/" keeps "A/B" under "A" but leaves out a sibling such as
			// "AB".
			if (top != null && path != top.transform.Path && !path.StartsWith(top.transform.Path + "/")) continue;
			var said = new List<string>();
			UILabel label = o.GetComponent<UILabel>();
			if (label != null) said.Add("text \"" + label.text.Replace("\n", "\\n") + "\"");
			UISprite sprite = o.GetComponent<UISprite>();
			if (sprite != null) said.Add("sprite " + sprite.spriteName + " fill " + sprite.fillAmount.ToString("0.###"));
			Animation animation = o.GetComponent<Animation>();
			if (animation != null && animation.playing != null) said.Add("playing " + animation.playing);
			UIScrollBar bar = o.GetComponent<UIScrollBar>();
			if (bar != null) said.Add("scroll " + bar.value);
			TweenHeight tween = o.GetComponent<TweenHeight>();
			if (tween != null && tween.enabled) said.Add("tween on");
			Collider collider = o.GetComponent<Collider>();
			if (collider != null && !collider.enabled) said.Add("collider off");
			Rigidbody body = o.GetComponent<Rigidbody>();
			// Position and speed are shown only for root rigidbodies, so a child body such as a
			// wheel shows neither. Other cameras show their position only.
			if (body != null && o.transform.parent == null)
				said.Add("at " + o.transform.position + " speed " + body.velocity + " angle " + o.transform.eulerAngles.z.ToString("0"));
			else if (o.GetComponent<Camera>() != null) said.Add("at " + o.transform.position);
			AudioSource audio = o.GetComponent<AudioSource>();
			if (audio != null) said.Add("volume " + audio.volume + " pitch " + audio.pitch.ToString("0.##"));
			Renderer renderer = o.GetComponent<Renderer>();
			Texture texture;
			// A texture name is added only when _MainTex holds a texture that is not null.
			if (renderer != null && renderer.sharedMaterial != null)
				said.Add("material " + renderer.sharedMaterial.name + (renderer.sharedMaterial.textures.TryGetValue("_MainTex", out texture) && texture != null ? " texture " + texture.name : "")
					+ " alpha " + renderer.sharedMaterial.color.a.ToString("0.##"));
			ParticleSystem particles = o.GetComponent<ParticleSystem>();
			if (particles != null && particles.isPlaying) said.Add("particles on");
			// An object with nothing to report prints its path alone; otherwise two spaces follow
			// the path, then the items separated by commas.
			Console.WriteLine(path + (said.Count > 0 ? "  " + string.Join(", ", said) : ""));
		}
	}
}
