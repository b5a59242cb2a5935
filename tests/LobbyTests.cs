/*
 * Lobby tests run each case in its own launch. Play.ToLobby(device, tweak) starts the game and
 * brings it to the lobby, and the optional delegate edits the NetLocalDB. Send delivers a
 * SendMessage to a found object, then runs 30 frames so that replies and window updates land
 * before the asserts. Cases that span two launches share one device folder, and they call
 * PlayerPrefs.Save where the later launch depends on saved prefs.
 */
using System;
using UnityEngine;
using Xunit;

// The lobby: loading it, its main screen, the selections, the settings, back and quit.
public class LobbyTests
{
	/// <summary>
	/// Path prefixes joined to child names; TOP reaches the top bar's coin, cash, level and life
	/// widgets.
	/// </summary>
	const string TOP = "UI Root/Camera/CenterAnchor/Top/";
	/// <summary>
	/// Followed by a row index, as in CHARACTERS + "1/Name".
	/// </summary>
	const string CHARACTERS = "ListRoot/CharacterList/Anchor/Offset/";

	static string Label(string path)
	{
		return Play.Find<UILabel>(path).text;
	}

	// Whether the model is under the root (GameObject.Find would make it if missing).
	static bool Shows(string root, string model)
	{
		// Only direct children are checked, by exact name, so callers pass the "(Clone)" suffix an
		// instantiated model carries.
		foreach (Transform c in GameObject.Find(root).transform)
		{
			if (c.name == model)
				return true;
		}
		return false;
	}

	static void Send(string path, string method)
	{
		GameObject.Find(path).SendMessage(method);
		// 30 frames give a request answered on a later frame, and the windows it opens, time to
		// settle.
		EngineHost.Frames(30);
	}

	[Fact]
	public void TheServersNoticesFetchedAtTheGateShowAfterTheAttendance()
	{
		Launch.Run(typeof(LobbyTests), nameof(Notices), Launch.NewDevice());
	}

	static void Notices(string device)
	{
		// The notices go into the server's store before the launch, so they are fetched at the
		// Gate; they show in order, one per Next.
		GameServer.Store.AddNotice("今晚维护", "");
		GameServer.Store.AddNotice("新宠物上线", "");
		Play.ToLobby(device);
		// The attendance window comes up first on this lobby; the notices appear only once it is
		// hidden.
		Send("TopLayer/Anchor/SRAttendanceWindow", "Hide");
		Assert.True(SRSysNoticeManager.Self.IsShow);
		Assert.Equal("今晚维护", Label("TopLayer/Anchor/SRSysNoticeManager/Content"));
		Send("TopLayer/Anchor/SRSysNoticeManager", "Next");
		Assert.Equal("新宠物上线", Label("TopLayer/Anchor/SRSysNoticeManager/Content"));
	}

	[Fact]
	public void OutGameLoadingFetchesThePlayerAndOpensTheLobbyShowingIt()
	{
		Launch.Run(typeof(LobbyTests), nameof(Loading), Launch.NewDevice());
	}

	static void Loading(string device)
	{
		Play.ToLobby(device);
		// as after a run: the saved player has changed on the server's side
		NetLocalDB db = NetModuleLocal.db;
		db.NumCoins = 12345;
		db.NumDiamonds = 77;
		db.Level = 3;
		db.Exp = 350;
		db.NumEnergyCandies = 2;
		db.ItemInven.Add(new NetLocalDB.ItemInfo() { Sid = (int)SysTable.BOOSTER.TYPE.EXPx2, Count = 4 });
		// LoadLevel starts the loading scene so it fetches the changed player again; ToScene runs
		// until that scene is current.
		Application.LoadLevel("OutGameLoading");
		Play.ToScene("OutGameLoading");
		EngineHost.Frame();
		Assert.NotEqual("", Label("UI Root/TipText"));
		Play.ToScene("OutGame");
		EngineHost.Frames(30);
		// Coins are shown with a thousands separator: 12345 reads "12,345".
		Assert.Equal("12,345", Label(TOP + "CoinBar/Label"));
		Assert.Equal("77", Label(TOP + "CashBar/Label"));
		Assert.Equal("3", Label(TOP + "Level/Count"));
		// level 3 takes 700 exp
		Assert.Equal("50%", Label(TOP + "Level/LevelProgressBar/Label"));
		// With 2 energy candies the second life sprite is lit and the third is not.
		Assert.True(Play.Find<UISprite>(TOP + "LifeBar/Life2").enabled);
		Assert.False(Play.Find<UISprite>(TOP + "LifeBar/Life3").enabled);
		// The four EXPx2 boosters show on the first boost button; no other booster was added, so
		// the second button's count is hidden.
		Assert.Equal("4", Label("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton01/Count/Count"));
		Assert.False(GameObject.Find("UI Root/Camera/CenterAnchor/Root/PlayMenu/BoostButton02/Count").activeSelf);
	}

	[Fact]
	public void EachVisitOffersTheDiscountOnceAndTheFourthAsksForAReviewWorth5000Coins()
	{
		string device = Launch.NewDevice();
		string seen = "";
		// Four launches share one device. Only the first shows the discount window, and only the
		// fourth shows the review prompt, whose acceptance adds 5000 coins, as the expected string
		// spells out.
		for (int i = 0; i < 4; i++)
			seen += Launch.Run(typeof(LobbyTests), nameof(Visit), device) + ", ";
		Assert.Equal("True False, False False, False False, False True 5000, ", seen);
	}

	// A level-5 player's visit: whether the discount window and the review prompt show; the prompt is accepted.
	static string Visit(string device)
	{
		Play.ToLobby(device, db => db.Level = 5);
		string seen = DiscountStoreWindow.Self.IsShow + " " + MessageWindow.Self.IsShow;
		if (MessageWindow.Self.IsShow)
		{
			// The coin difference taken around Ok measures the reward the accepted prompt gives.
			int coins = NetModuleLocal.db.NumCoins;
			Send("TopLayer/Anchor/MessageWindow", "Ok");
			seen += " " + (NetModuleLocal.db.NumCoins - coins);
		}
		// Prefs are saved so the next launch sees this visit.
		PlayerPrefs.Save();
		return seen;
	}

	[Fact]
	public void FortunePointsGainedShowTheirTextAndAfterALaunchTheShopBadgeShowsAnAffordableUpgrade()
	{
		Launch.Run(typeof(LobbyTests), nameof(FortuneTextAndBadge), Launch.NewDevice());
	}

	static void FortuneTextAndBadge(string device)
	{
		Play.ToLobby(device, db => db.NumCoins = 20000);
		// With 20000 coins the shop button's badge is already up at launch.
		Assert.True(GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/SelectButton/shopatler").activeSelf);
		// as the week's reward adds them (WeekRankWindow)
		OutGameManager.Instance.AddFPoint += 25;
		EngineHost.Frames(2);
		Assert.True(GameObject.Find(TOP + "FPointTextRoot").activeSelf);
		// The text is string 347 formatted with the 25 points; 3.5 s later it has hidden again.
		Assert.Equal(string.Format(StringTable.Get(347), 25), Label(TOP + "FPointTextRoot/Text"));
		EngineHost.Wait(3.5f);
		Assert.False(GameObject.Find(TOP + "FPointTextRoot").activeSelf);
	}

	[Fact]
	public void AnEmptyCandyTimerAsksTheServerWhichRefillsACandy()
	{
		Launch.Run(typeof(LobbyTests), nameof(CandyTimer), Launch.NewDevice());
	}

	static void CandyTimer(string device)
	{
		Play.ToLobby(device, db => db.NumEnergyCandies = 1);
		// Both the server's db and the account's date are set 10 minutes back, so the candy timer
		// has run out. The client then asks the server, and the life count is 2 a few frames
		// later. The label is expected to restart with "9:".
		DateTime tenMinutesAgo = DateTime.Now.AddMinutes(-10);
		NetModuleLocal.db.EnergyCandyDate = tenMinutesAgo;
		Account.Instance.EnergyCandyInfo.energyCandyCount_date = tenMinutesAgo;
		EngineHost.Frames(3);
		Assert.Equal(2, Account.Instance.Life);
		Assert.True(Play.Find<UISprite>(TOP + "LifeBar/Life2").enabled);
		Assert.StartsWith("9:", Label(TOP + "LifeBar/Label"));
	}

	[Fact]
	public void APetDrawShortOfCoinsOffersTheCoinShopThroughTheMessageWindow()
	{
		Launch.Run(typeof(LobbyTests), nameof(CoinsShort), Launch.NewDevice());
	}

	static void CoinsShort(string device)
	{
		// With 2999 coins the draw is expected to fall short. The message's Ok closes it and opens
		// the coin list, and no coins are taken.
		Play.ToLobby(device, db => db.NumCoins = 2999);
		Send("OutGameManager", "GoPartnerShop");
		Send("OutGameManager", "CandyMonBuy1");
		Assert.Equal(StringTable.Get(348), Label("TopLayer/Anchor/MessageWindow/Text"));
		Send("TopLayer/Anchor/MessageWindow", "Ok");
		Assert.False(GameObject.Find("TopLayer/Anchor/MessageWindow").activeSelf);
		Assert.True(GameObject.Find("ListRoot/CoinList/View Camera").camera.enabled);
		Assert.Equal(2999, NetModuleLocal.db.NumCoins);
	}

	[Fact]
	public void ASelectedCharacterIsSavedSentAndKeptAfterARestartAndTheWalkTagPartnerIsNeverIt()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(LobbyTests), nameof(SelectCharacters), device);
		Launch.Run(typeof(LobbyTests), nameof(SelectedAfterRestart), device);
	}

	static void SelectCharacters(string device)
	{
		Play.ToLobby(device, db => { db.AddCharacter(3); db.AddCharacter(4); });
		// with two or more characters the lobby picks a partner: the first that is not the main one
		Assert.Equal(3, Account.Instance.SelectWalkTagCharacter.Data.ID);
		Assert.Equal(3, NetModuleLocal.db.NextCharacterSid);
		// Picking row 1 of the partner list makes character 4 the next partner, saved as
		// NextCharacterSid once the menu hides.
		Send("OutGameManager", "GoWalktagShop");
		Send("ListRoot/WalkTagCharacterList/Anchor/Offset/1", "SelectCharacter");
		Send("OutGameManager", "HideSelectMenu");
		Assert.Equal(4, NetModuleLocal.db.NextCharacterSid);
		// the partner made the main character; owned characters come first: the candy girl (1), the bunny runner (3), then 4
		Send("OutGameManager", "GoCharacterShop");
		Assert.Equal("兔子跑手", Label(CHARACTERS + "1/Name"));
		Assert.True(GameObject.Find(CHARACTERS + "2/Info/SelectButton").activeSelf);
		// Row 2 is character 4; selecting it makes 4 the main character, stored in prefs at once
		// and shown as selected.
		Send(CHARACTERS + "2", "SelectCharacter");
		Assert.True(GameObject.Find(CHARACTERS + "2/Info/SelectedButton").activeSelf);
		Assert.Equal(4, AHPlayerPrefs.GetInt("SelectCharacterID", -1));
		// the partner moves off it at once, to the first character
		Assert.Equal(1, Account.Instance.SelectWalkTagCharacter.Data.ID);
		Send("OutGameManager", "HideSelectMenu");
		// Hiding the menu sends the choice: the db and the account's info both hold 4, and the
		// next partner is 1.
		Assert.Equal(4, NetModuleLocal.db.UsedCharacterSid);
		Assert.Equal(4, (int)Account.Instance.MyInfo.UsedCharacterSid);
		Assert.Equal(1, NetModuleLocal.db.NextCharacterSid);
	}

	static void SelectedAfterRestart(string device)
	{
		Play.ToLobby(device);
		Assert.Equal(4, Account.Instance.SelectCharacter.Data.ID);
		// Character 4's model is expected under the ready menu's model root as
		// character_cookie(Clone).
		Assert.True(Shows("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MyChar/ModelRoot", "character_cookie(Clone)"));
		Assert.Equal(1, Account.Instance.SelectWalkTagCharacter.Data.ID);
		Assert.Equal(1, NetModuleLocal.db.NextCharacterSid);
	}

	[Fact]
	public void APreviewedTrialCharacterNotOwnedOffersItsPackInsteadOfStarting()
	{
		Launch.Run(typeof(LobbyTests), nameof(TrialPreview), Launch.NewDevice());
	}

	static void TrialPreview(string device)
	{
		Play.ToLobby(device);
		Send("OutGameManager", "ShowPlayMenu");
		// MainCharacter previews the redhood model, a character this player does not own.
		// StartGame then opens its pack window instead, stays in OutGame and takes no energy
		// candy.
		Send("OutGameManager", "MainCharacter");
		Assert.True(Shows("UI Root/Camera/CenterAnchor/Root/PlayMenu/ModelRoot", "character_redhood(Clone)"));
		int candies = NetModuleLocal.db.NumEnergyCandies;
		Send("OutGameManager", "StartGame");
		Assert.True(GiftBoxredhatWindow.Self.gameObject.activeSelf);
		Assert.Equal("OutGame", Application.loadedLevelName);
		Assert.Equal(candies, NetModuleLocal.db.NumEnergyCandies);
	}

	[Fact]
	public void MusicTurnedOffInTheOptionsStaysOffAfterARestart()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(LobbyTests), nameof(MusicOff), device);
		Launch.Run(typeof(LobbyTests), nameof(MusicStillOff), device);
	}

	static void MusicOff(string device)
	{
		Play.ToLobby(device);
		Assert.True(CCSound.IsPlaying("bgm_lobby"));
		Send("OutGameManager", "ShowOptionWindow");
		Assert.True(Play.Find<UICheckbox>("TopLayer/Anchor/OptionWindow/Bgm").isChecked);
		// One click unchecks Bgm, which clears GameSettings.BgmOn and stops the lobby music at
		// once; the second launch checks that both stay off.
		Send("TopLayer/Anchor/OptionWindow/Bgm", "OnClick");
		Assert.False(GameSettings.BgmOn);
		Assert.False(CCSound.IsPlaying("bgm_lobby"));
	}

	static void MusicStillOff(string device)
	{
		Play.ToLobby(device);
		Assert.False(CCSound.IsPlaying("bgm_lobby"));
		Send("OutGameManager", "ShowOptionWindow");
		Assert.False(Play.Find<UICheckbox>("TopLayer/Anchor/OptionWindow/Bgm").isChecked);
	}

	[Fact]
	public void EscapeOpensTheQuitWindowAndQuitEndsTheProgram()
	{
		Launch.Run(typeof(LobbyTests), nameof(EscapeAndQuit), Launch.NewDevice());
	}

	static void EscapeAndQuit(string device)
	{
		Play.ToLobby(device);
		GameObject window = GameObject.Find("TopLayer/Anchor/QuitWindow");
		Assert.False(window.activeSelf);
		// Escape toggles the quit window: the first press opens it and the second closes it. A
		// third press comes before Quit is sent, and Play.Until then polls for the quit request
		// with a limit of 30.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frames(2);
		Assert.True(window.activeSelf);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frames(2);
		Assert.False(window.activeSelf);
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frames(2);
		GameObject.Find("OutGameManager").SendMessage("Quit");
		Assert.True(Play.Until(() => EngineHost.QuitRequested, 30));
	}

	[Fact]
	public void EscapeAtTheGateOpensItsQuitWindowWhoseQuitEndsTheProgram()
	{
		Launch.Run(typeof(LobbyTests), nameof(GateQuit), Launch.NewDevice());
	}

	static void GateQuit(string device)
	{
		Program.Start(device);
		Play.ToScene("Gate");
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frames(2);
		// The Gate's quit window sits under CenterAnchor rather than the lobby's TopLayer.
		Send("UI Root/Camera/CenterAnchor/QuitWindow", "Quit");
		Assert.True(Play.Until(() => EngineHost.QuitRequested, 30));
	}

	[Fact]
	public void WithdrawalFromTheOptionsWipesThePlayerAndReturnsToTheGateAndItsConsent()
	{
		Launch.Run(typeof(LobbyTests), nameof(Withdraw), Launch.NewDevice());
	}

	static void Withdraw(string device)
	{
		Play.ToLobby(device, db => db.NumCoins = 12345);
		Send("OutGameManager", "ShowOptionWindow");
		Send("TopLayer/Anchor/OptionWindow", "ShowGameOut");
		// the withdraw button opens after a minute
		Assert.False(Play.Find<UIButton>("TopLayer/Anchor/GameOutWindow/OutBtn").isEnabled);
		// 60.1 s takes the clock just past the minute.
		EngineHost.Wait(60.1f);
		Assert.True(Play.Find<UIButton>("TopLayer/Anchor/GameOutWindow/OutBtn").isEnabled);
		Send("TopLayer/Anchor/GameOutWindow", "Out");
		// The OkWindow confirms the withdrawal. The game goes back to Gate and shows the
		// agreements again, and the db no longer holds the 12345 seeded coins.
		Send("TopLayer/Anchor/OkWindow", "Ok");
		Play.ToScene("Gate");
		EngineHost.Frame();
		Assert.True(GameObject.Find("UI Root/Camera/CenterAnchor/ServiceAgreements").activeSelf);
		Assert.NotEqual(12345, NetModuleLocal.db.NumCoins);
	}
}
