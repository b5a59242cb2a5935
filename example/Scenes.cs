using System;
using UnityEngine;

// The scene table: for each scene the code loads, the objects it holds and their components.
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Boot", () => Make("BootLoader", "BootLoader"));
		EngineHost.RegisterScene("Init", () =>
		{
			EngineHost.Make("Main Camera", typeof(Camera));
			Make("Splash", "Splash");
		});
		EngineHost.RegisterScene("Gate", () => Make("GameGate", "GameGate"));
	}

	// Game components not compiled yet are looked up by name and left out while absent.
	static GameObject Make(string path, params string[] components)
	{
		GameObject go = EngineHost.Make(path);
		foreach (string name in components)
		{
			Type t = Type.GetType(name + ", Game");
			if (t != null)
				go.GetComponent(t);
		}
		return go;
	}
}
