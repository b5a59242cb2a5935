using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Inside a launch: the Gate's steps run behind its expiry check, and the way to the lobby.
public static class Play
{
	public static bool Until(Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames && !done(); i++)
			EngineHost.Frame();
		return done();
	}

	public static void ToScene(string scene)
	{
		Assert.True(Until(() => Application.loadedLevelName == scene), "scene " + scene + " not reached; at " + Application.loadedLevelName);
	}

	// A player who has played before on this device: signed in once, tutorial done, then changed by `edit`.
	public static void Returning(Action<NetLocalDB> edit = null)
	{
		PlayerPrefs.SetString("lastloginid", "100001");
		NetModuleLocal.db.Load();
		NetModuleLocal.db.tutorial = eTutorialType.None;
		if (edit != null)
			edit(NetModuleLocal.db);
		NetModuleLocal.db.Save();
		PlayerPrefs.Save();
	}

	// The consent dialog answered as a user does: both boxes ticked, then OK.
	public static void Consent()
	{
		ServiceAgreements.Self.transform.Find("Checkbox1").SendMessage("OnClick");
		ServiceAgreements.Self.transform.Find("Checkbox2").SendMessage("OnClick");
		ServiceAgreements.Self.SendMessage("Ok");
	}

	// The Gate's steps as its Update runs them in a build that has not expired: each step's coroutine in turn, then
	// the activation of the level the last step loaded; the consent dialog, if shown, answered unless `consent` is false.
	// Returns the step the flow stopped at.
	public static string PassGate(bool consent = true)
	{
		ToScene("Gate");
		EngineHost.Frame();
		if (consent && ServiceAgreements.Self.gameObject.activeSelf)
			Consent();
		GameGate gate = GameObject.Find("GameGate").GetComponent<GameGate>();
		BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
		FieldInfo next = typeof(GameGate).GetField("nextAsyncFlow", own), current = typeof(GameGate).GetField("asyncFlow", own);
		for (int i = 0; i < 3000; i++)
		{
			object step = next.GetValue(gate);
			string name = step.ToString();
			if (name == "Done")
			{
				gate.SendMessage("SceneFadeOutDone");
				EngineHost.Frame();
				return name;
			}
			if (name == "Halted")
				return name;
			if (!step.Equals(current.GetValue(gate)))
			{
				current.SetValue(gate, step);
				gate.StartCoroutine("Async" + name);
			}
			EngineHost.Frame();
		}
		return next.GetValue(gate).ToString();
	}

	// A returning player from the start to the lobby.
	public static void ToLobby(string device, Action<NetLocalDB> edit = null)
	{
		Program.Start(device);
		ToScene("Gate");
		Returning(edit);
		Assert.Equal("Done", PassGate());
		ToScene("OutGame");
		EngineHost.Frames(30);
	}

	// From the lobby into a run, as the play menu's start button does.
	public static void StartRun()
	{
		GameObject.Find("OutGameManager").SendMessage("ShowPlayMenu");
		EngineHost.Frames(60);
		GameObject.Find("OutGameManager").SendMessage("StartGame");
	}

	public static void Offered(PopupWindow window)
	{
		Assert.True(Until(() => window.IsShow), window.GetType().Name + " not offered");
	}

	// The run's end with the free and the paid revive declined, up to the result.
	public static void DeclineRevives()
	{
		Offered(MianFeiLastRunWindows.Instance);
		MianFeiLastRunWindows.Instance.SendMessage("Cancel");
		Offered(AskLastrunWindow.Instance);
		AskLastrunWindow.Instance.SendMessage("Cancel");
		Assert.True(Until(() => ResultWindow.Self.gameObject.activeSelf, 30));
	}

	public static T Find<T>(string path) where T : Component
	{
		return GameObject.Find(path).GetComponent<T>();
	}
}
