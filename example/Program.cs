/*
 * Runs the game's scenes in a console, with commands typed on standard input. Main takes the data
 * folder from `--data` (by default `persistent` beside the program), calls Start, then echoes and
 * dispatches each line until end of input, `quit` or a quit request from the engine; blank lines
 * and `#` comments are skipped. Commands step frames or time, send messages, press keys, fill
 * inputs and print the scene or the visible labels and sprites. SplitPath and Show look objects up
 * by their slash-joined hierarchy path, which PathOf builds.
 */
using System;
using System.IO;
using UnityEngine;

// The start: plays the Unity player's part. Loads the first scene, then runs typed commands from standard input.
// With `frames 120` the boot reaches the Gate.
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(AppContext.BaseDirectory, "persistent");
		// The bound stops one short, so a trailing `--data` with no value is ignored; with several
		// pairs, the last one wins.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
				data = args[i + 1];
		}
		Start(data);
		string line;
		// The quit flag is checked before reading, so a quit raised by the last command ends the
		// loop without waiting for input.
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			Console.WriteLine("> " + line);
			if (!Run(line))
				break;
		}
		return 0;
	}

	// The start: the scene table, the game's server, the engine on this device's data, the first scene.
	public static void Start(string data)
	{
		Scenes.Register();
		GameServer.Start(GameUrls.server);
		EngineHost.Reset(data);
		EngineHost.LoadFirstScene("Boot");
	}

	static bool Run(string line)
	{
		// Splits at the first space only, e.g. "send UI Root Hide" gives "send" and "UI Root
		// Hide".
		string[] parts = line.Split(new[] { ' ' }, 2);
		string rest = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "frames":
				EngineHost.Frames(int.Parse(rest));
				break;
			case "wait":
				EngineHost.Wait(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "send":
				string[] s = SplitPath(rest);
				string[] m = s[1].Split(new[] { ' ' }, 2);
				// With a one-word rest, SplitPath returns an empty second part, so there is no
				// method name.
				if (m[0].Length == 0)
					Console.WriteLine("usage: send PATH METHOD [ARG]");
				else
					GameObject.Find(s[0]).SendMessage(m[0], m.Length > 1 ? m[1] : null, SendMessageOptions.RequireReceiver);
				break;
			case "key":
				if (Enum.TryParse(rest, true, out KeyCode key))
					EngineHost.PressKey(key);
				else
					Console.WriteLine("unknown key: " + rest);
				break;
			case "input":
				string[] p = SplitPath(rest);
				UIInput input = GameObject.Find(p[0]).GetComponent<UIInput>();
				if (input == null)
					Console.WriteLine("no UIInput at " + p[0]);
				else
					input.text = p[1];
				break;
			case "show":
				Show(rest);
				break;
			case "scene":
				Console.WriteLine(Application.loadedLevelName);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + parts[0]);
				break;
		}
		return true;
	}

	static void Show(string under)
	{
		foreach (GameObject go in EngineHost.Objects)
		{
			string path = PathOf(go.transform);
			// The `/` suffix keeps "UI Root/Cam" from matching "UI Root/Camera"; an empty `under`
			// prints every active object.
			if (!go.activeInHierarchy || (under.Length > 0 && path != under && !path.StartsWith(under + "/")))
				continue;
			foreach (UILabel label in go.GetComponents<UILabel>())
				Console.WriteLine(path + ": " + label.text);
			foreach (UISprite sprite in go.GetComponents<UISprite>())
				Console.WriteLine(path + ": " + sprite.spriteName);
		}
	}

	// Paths may hold spaces ("UI Root/Camera"): the path is "quoted", or the longest leading words naming an object, or up to the last word with a slash.
	static string[] SplitPath(string rest)
	{
		if (rest.StartsWith("\"") && rest.IndexOf('"', 1) > 0)
		{
			int q = rest.IndexOf('"', 1);
			return new[] { rest.Substring(1, q - 1), rest.Substring(q + 1).Trim() };
		}
		string[] words = rest.Split(' ');
		// Tries the longest prefix first and keeps at least one trailing word, e.g. "UI
		// Root/Camera Show x" tries "UI Root/Camera Show", then "UI Root/Camera".
		for (int k = words.Length - 1; k > 1; k--)
		{
			string path = string.Join(" ", words, 0, k);
			foreach (GameObject go in EngineHost.Objects)
			{
				string full = PathOf(go.transform);
				if (full == path || full.EndsWith("/" + path))
					return new[] { path, string.Join(" ", words, k, words.Length - k) };
			}
		}
		int end = 1;
		// As a fallback, the path runs through the last slash-holding word before the final word,
		// e.g. "A B/C D" gives "A B/C" and "D".
		for (int k = 1; k < words.Length - 1; k++)
		{
			if (words[k].Contains("/"))
				end = k + 1;
		}
		return new[] { string.Join(" ", words, 0, end), string.Join(" ", words, end, words.Length - end) };
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
