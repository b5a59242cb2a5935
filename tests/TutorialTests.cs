using UnityEngine;
using Xunit;

// The first-run tutorial level, the lobby tutorial, the hints and the first-entry profile.
public class TutorialTests
{
	[Fact]
	public void EachHintShowsOnceAndOneAskedWhileAnotherIsOpenComesLater()
	{
		string device = Launch.NewDevice();
		// the play menu asks for the item hint, then the walk-tag hint while the first is open
		Assert.Equal("2", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal("3", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal("", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
	}

	static string PlayMenuHint(string device)
	{
		Play.ToLobby(device);
		OutGameManager.Instance.ShowPlayMenu();
		EngineHost.Frames(30);
		string shown = "";
		for (int i = 0; i < 5; i++)
		{
			if (GameObject.Find("TopLayer/Anchor/SubTutorialWindow/Type" + i).activeInHierarchy)
				shown += i;
		}
		SubTutorialWindow.Self.Hide();
		EngineHost.Frames(30);
		return shown;
	}

	[Fact]
	public void LobbyTutorialStepsBuyTheUpgradesAndDrawAPetThenEndForGood()
	{
		string device = Launch.NewDevice();
		// level 2: the candy-power part (steps 4-11), level 3: the pet part (12-21)
		Assert.Equal("11 power 3 coins 17800", Launch.Run(typeof(TutorialTests), nameof(LevelTwoSteps), device));
		Assert.Equal("22 coins 17000", Launch.Run(typeof(TutorialTests), nameof(LevelThreeSteps), device));
		Assert.Equal("22 shown False", Launch.Run(typeof(TutorialTests), nameof(LobbyAtLevel), device, 3));
	}

	[Fact]
	public void SkipEndsTheLobbyTutorialForGood()
	{
		string device = Launch.NewDevice();
		Assert.Equal("4 shown True", Launch.Run(typeof(TutorialTests), nameof(LobbyAtLevel), device, 2));
		Assert.Equal("22 shown False", Launch.Run(typeof(TutorialTests), nameof(SkipTutorial), device));
		Assert.Equal("22 shown False", Launch.Run(typeof(TutorialTests), nameof(LobbyAtLevel), device, 2));
	}

	// The lobby entered after a level-up to `level`, which leaves GameSystem.leveltutorial at it.
	static string LobbyAtLevel(string device, int level)
	{
		GameSystem.leveltutorial = level;
		Play.ToLobby(device, db => db.NumCoins = 20000);
		TutorialHomeManager home = TutorialHomeManager.Instance;
		return home.tutorialIndex + " shown " + home.gameObject.activeSelf;
	}

	static void Tap(string what)
	{
		GameObject.Find("TopLayer/Anchor/TutorialHomeWindow" + what).SendMessage(what == "" ? "TutorialHomeManager_StepNext" : "Hide");
		EngineHost.Frames(60);
	}

	static string LevelTwoSteps(string device)
	{
		LobbyAtLevel(device, 2);
		Tap("/homePopup01");
		Assert.Equal(5, TutorialHomeManager.Instance.tutorialIndex);
		for (int i = 0; i < 5; i++)
			Tap("");
		Application.Quit();
		return AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " power " + NetModuleLocal.db.PowerUpLevel + " coins " + NetModuleLocal.db.NumCoins;
	}

	static string LevelThreeSteps(string device)
	{
		Assert.Equal("12 shown True", LobbyAtLevel(device, 3));
		Tap("/homePopup01");
		for (int i = 0; i < 3; i++)
			Tap("");
		// step 16 draws a pet for coins and waits for the pick window
		Assert.True(Play.Until(() => CandymonPickOkWindow.Self.gameObject.activeSelf || CandymonPickLevelupWindow.Self.gameObject.activeSelf));
		Tap("");
		Assert.Equal(21, TutorialHomeManager.Instance.tutorialIndex);
		Tap("/homePopup01");
		Assert.False(TutorialHomeManager.Instance.gameObject.activeSelf);
		Application.Quit();
		return AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " coins " + NetModuleLocal.db.NumCoins;
	}

	static string SkipTutorial(string device)
	{
		LobbyAtLevel(device, 2);
		Tap("/homePopup01");
		GameObject.Find("TopLayer/Anchor/TutorialHomeWindow").SendMessage("TutorialHomeManager_Skip");
		Application.Quit();
		return AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " shown " + TutorialHomeManager.Instance.gameObject.activeSelf;
	}
}
