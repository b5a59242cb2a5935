using LitJson;
using UnityEngine;
using Xunit;

// The first-run tutorial level, the lobby tutorial, the hints and the first-entry profile.
public class TutorialTests
{
	[Fact]
	public void EachHintShowsOnceAndOneAskedWhileAnotherIsOpenComesLater()
	{
		string device = Launch.NewDevice();
		// the visit asks for the main hint, then the character hint while the first is open; the play menu for the
		// item hint, then the walk-tag hint
		Assert.Equal("0 2", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal("1 3", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
		Assert.Equal(" ", Launch.Run(typeof(TutorialTests), nameof(PlayMenuHint), device));
	}

	static string PlayMenuHint(string device)
	{
		Play.ToLobby(device);
		string shown = Hint() + " ";
		OutGameManager.Instance.ShowPlayMenu();
		EngineHost.Frames(30);
		return shown + Hint();
	}

	// The hint shown, then closed.
	static string Hint()
	{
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
	public void TheGuideWindowPagesThePicturesAndReplaysTheLevelWithoutASecondReward()
	{
		Assert.Equal("-1298 -4543 OutGame, 1 0 2", Launch.Run(typeof(TutorialTests), nameof(Guides), Launch.NewDevice()));
	}

	static string Guides(string device)
	{
		Play.ToLobby(device, db => { db.AddCharacter(2); db.UsedCharacterSid = 2; db.Highscore = 1000000; });
		OutGameManager.Instance.SendMessage("ShowOptionWindow");
		OptionWindow.Self.SendMessage("ShowTutorial");
		TutorialWindow.Self.SendMessage("Picture");
		// eight pages 649 wide: two on, then three back from the first wraps to the last
		Transform pages = TutorialPictureWindow.Self.transform.Find("List");
		string seen = "";
		foreach (string turn in new[] { "Next", "Next", "", "Prev", "Prev", "Prev", "" })
		{
			if (turn == "")
				seen += pages.localPosition.x + " ";
			else
				TutorialPictureWindow.Self.SendMessage(turn);
			EngineHost.Frames(60);
		}
		TutorialPictureWindow.Self.SendMessage("HideButton");
		seen += Application.loadedLevelName;
		// the replay runs with character 1; the reward was the first tutorial's
		OutGameManager.Instance.SendMessage("ShowOptionWindow");
		OptionWindow.Self.SendMessage("ShowTutorial");
		TutorialWindow.Self.SendMessage("PlayTutorial");
		Play.ToScene("Tutorial");
		seen += ", " + Account.Instance.SelectCharacter.Data.ID;
		int coins = EndRun();
		return seen + " " + (NetModuleLocal.db.NumCoins - coins) + " " + Account.Instance.SelectCharacter.Data.ID;
	}

	[Fact]
	public void LobbyTutorialStepsBuyTheUpgradesAndDrawAPetThenEnd()
	{
		string device = Launch.NewDevice();
		// the level-up to 2 brings the candy-power part (steps 4-11), the one to 3 the pet part (12-21)
		Assert.Equal("11 power 3 spent 2200", Launch.Run(typeof(TutorialTests), nameof(LevelTwoSteps), device));
		Assert.Equal("22 spent 3000", Launch.Run(typeof(TutorialTests), nameof(LevelThreeSteps), device));
	}

	[Fact]
	public void SkipEndsTheLobbyTutorialForGood()
	{
		Assert.Equal("4 True 1, 22 False 2, False", Launch.Run(typeof(TutorialTests), nameof(SkipTutorial), Launch.NewDevice()));
	}

	// The run's end as a player takes it: both revives declined, the result and the windows after it, back to the
	// lobby. Returns the coins held when the result showed.
	static int EndRun()
	{
		Play.DeclineRevives();
		int coins = NetModuleLocal.db.NumCoins;
		ResultWindow.Self.Ok();
		if (MyBestWindow.Self.IsShow)
			MyBestWindow.Self.SendMessage("Ok");
		if (Rankingup.Self.gameObject.activeSelf)
			Rankingup.Self.SendMessage("Hide");
		if (LevelUpWindow.Self.IsShow)
			LevelUpWindow.Self.SendMessage("Ok");
		Play.ToScene("OutGame");
		EngineHost.Frames(30);
		return coins;
	}

	static void RunFromLobby()
	{
		Play.StartRun();
		Play.ToScene("InGame");
		EndRun();
	}

	// A run from the lobby that passes the XP mark of level - 1, back in the lobby.
	static string LevelUpTo(string device, int level)
	{
		Play.ToLobby(device, db => { db.NumCoins = 20000; db.NumEnergyCandies = 3; db.Highscore = 1000000; db.Level = level - 1; db.Exp = 200 * level - 101; });
		RunFromLobby();
		Assert.Equal(level, NetModuleLocal.db.Level);
		TutorialHomeManager home = TutorialHomeManager.Instance;
		return home.tutorialIndex + " " + home.gameObject.activeSelf;
	}

	static void Tap(string what)
	{
		GameObject.Find("TopLayer/Anchor/TutorialHomeWindow" + what).SendMessage(what == "" ? "TutorialHomeManager_StepNext" : "Hide");
		EngineHost.Frames(60);
	}

	static string LevelTwoSteps(string device)
	{
		Assert.Equal("4 True", LevelUpTo(device, 2));
		int coins = NetModuleLocal.db.NumCoins;
		Tap("/homePopup01");
		Assert.Equal(5, TutorialHomeManager.Instance.tutorialIndex);
		for (int i = 0; i < 5; i++)
			Tap("");
		Application.Quit();
		return AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " power " + NetModuleLocal.db.PowerUpLevel + " spent " + (coins - NetModuleLocal.db.NumCoins);
	}

	static string LevelThreeSteps(string device)
	{
		Assert.Equal("12 True", LevelUpTo(device, 3));
		int coins = NetModuleLocal.db.NumCoins;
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
		return AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " spent " + (coins - NetModuleLocal.db.NumCoins);
	}

	// Skipped, the tutorial stays ended when the lobby opens again with the level's part still due.
	static string SkipTutorial(string device)
	{
		string shown = LevelUpTo(device, 2);
		Tap("/homePopup01");
		// the visit's checks wait for the tutorial's end (the review count counts them)
		shown += " " + AHPlayerPrefs.GetInt("ReviewPlayCount", 0);
		GameObject.Find("TopLayer/Anchor/TutorialHomeWindow").SendMessage("TutorialHomeManager_Skip");
		EngineHost.Frames(30);
		shown += ", " + AHPlayerPrefs.GetInt("Tutorial_Index", 0) + " " + TutorialHomeManager.Instance.gameObject.activeSelf + " " + AHPlayerPrefs.GetInt("ReviewPlayCount", 0);
		RunFromLobby();
		return shown + ", " + TutorialHomeManager.Instance.gameObject.activeSelf;
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialLevelOnceThenComesToTheLobby()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(TutorialTests), nameof(FirstRun), device);
		Assert.Equal("False None", Launch.Run(typeof(TutorialTests), nameof(Restart), device));
	}

	// A new player from the start: the Gate forces the tutorial level, its run ends as a run does, OK leads to the lobby.
	static void FirstRun(string device)
	{
		Program.Start(device);
		Assert.Equal("Done", Play.PassGate());
		Play.ToScene("Tutorial");
		int coins = EndRun();
		// the tutorial's reward, once; the lobby tutorial begins
		Assert.Equal(coins + 300, NetModuleLocal.db.NumCoins);
		Assert.Equal(eTutorialType.None, NetModuleLocal.db.tutorial);
		Assert.True(TutorialHomeManager.Instance.gameObject.activeSelf);
		Assert.Equal(0, TutorialHomeManager.Instance.tutorialIndex);
	}

	// A restart goes from the Gate straight to the lobby.
	static string Restart(string device)
	{
		Program.Start(device);
		Assert.Equal("Done", Play.PassGate());
		Play.ToScene("OutGame");
		EngineHost.Frames(30);
		return TutorialHomeManager.Instance.gameObject.activeSelf + " " + Account.Instance.MyInfo.tutorial;
	}

	[Fact]
	public void AfterTheFirstSpinANewPlayerNamesThemselvesAndPicksAnAvatar()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(TutorialTests), nameof(CreateUser), device);
		Assert.Equal("糖果小子 3", Launch.Run(typeof(TutorialTests), nameof(Profile), device));
	}

	static void CreateUser(string device)
	{
		FirstRun(device);
		// the lobby tutorial points at the lottery, opens it, spins once and steps aside
		Tap("");
		Tap("");
		Assert.False(TutorialHomeManager.Instance.gameObject.activeSelf);
		EngineHost.Frames(300);
		NewLotteryWindow.Self.SendMessage("Hide");
		EngineHost.Frames(30);
		GameObject window = CreateUserWindow.Self.gameObject;
		Assert.True(CreateUserWindow.Self.IsShow);
		window.SendMessage("Enter");
		Assert.True(CreateUserWindow.Self.IsShow);
		Play.Find<UIInput>("TopLayer/Anchor/CreateUserWindow/Input").text = "糖果小子";
		window.SendMessage("SelHead", 3);
		window.SendMessage("Enter");
		Assert.False(CreateUserWindow.Self.IsShow);
		EngineHost.Frames(10);
		JsonData profile = GameServer.Store.Find(SRUserData.Instance.UserDataId).Data;
		Assert.Equal("糖果小子 3", profile["gameName"] + " " + profile["headIcon"]);
		// the friend board's own row shows them at once
		const string row = "UI Root/Camera/CenterAnchor/Root/ReadyMenu/Ranking/List/0/Info/";
		Assert.Equal("糖果小子", Play.Find<UILabel>(row + "Name").text);
		Assert.Equal("player_head_3", Play.Find<UISprite>(row + "Sprite").spriteName);
		// the first-entry guide is over: the lottery closes without asking again
		OutGameManager.Instance.ShowLottery();
		NewLotteryWindow.Self.SendMessage("Hide");
		Assert.False(CreateUserWindow.Self.IsShow);
		Application.Quit();
	}

	static string Profile(string device)
	{
		Restart(device);
		return Account.Instance.MyInfo.Nickname + " " + NetModuleLocal.db.UserHeadId;
	}
}
