using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The start: plays the Unity player's part. Loads the first scene, then runs typed commands from standard input.
// With `frames 120` the boot reaches the Gate.
public static class Program
{
	public static int Main(string[] args)
	{
		string data = Path.Combine(AppContext.BaseDirectory, "persistent");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--data")
				data = args[i + 1];
		}
		Scenes.Register();
		GameServer.Start(GameUrls.server);
		EngineHost.Reset(data);
		EngineHost.LoadFirstScene("Boot");
		string line;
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

	static bool Run(string line)
	{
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
				string[] s = rest.Split(new[] { ' ' }, 3);
				if (s.Length < 2)
					Console.WriteLine("usage: send PATH METHOD [ARG]");
				else
					GameObject.Find(s[0]).SendMessage(s[1], s.Length > 2 ? s[2] : null, SendMessageOptions.RequireReceiver);
				break;
			case "key":
				if (Enum.TryParse(rest, true, out KeyCode key))
					EngineHost.PressKey(key);
				else
					Console.WriteLine("unknown key: " + rest);
				break;
			case "input":
				string[] p = rest.Split(new[] { ' ' }, 2);
				Type inputType = TypeNamed("UIInput");
				GameObject target = GameObject.Find(p[0]);
				Component input = inputType != null ? target.GetComponent(inputType) : target.GetComponent("UIInput");
				if (input == null)
					Console.WriteLine("no UIInput at " + p[0]);
				else
					SetText(input, "text", p.Length > 1 ? p[1] : "");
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
			if (!go.activeInHierarchy || (under.Length > 0 && path != under && !path.StartsWith(under + "/")))
				continue;
			foreach (Component c in go.GetComponents<Component>())
			{
				string member = c.GetType().Name == "UILabel" ? "text" : c.GetType().Name == "UISprite" ? "spriteName" : null;
				if (member != null)
					Console.WriteLine(path + ": " + GetText(c, member));
			}
		}
	}

	static Type TypeNamed(string name)
	{
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type t = a.GetType(name);
			if (t != null)
				return t;
		}
		return null;
	}

	static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static object GetText(object o, string member)
	{
		Type t = o.GetType();
		PropertyInfo pi = t.GetProperty(member);
		return pi != null ? pi.GetValue(o) : t.GetField(member)?.GetValue(o);
	}

	static void SetText(object o, string member, string value)
	{
		Type t = o.GetType();
		PropertyInfo pi = t.GetProperty(member);
		if (pi != null)
			pi.SetValue(o, value);
		else
			t.GetField(member)?.SetValue(o, value);
	}
}
