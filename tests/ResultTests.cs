using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// The end of a run: the revive offers, the result and what it saves, the way back to the lobby.
public class ResultTests
{
	// From the lobby into a run, as the play menu's start button does; the runner is left to itself.
	static void ToRun(string device, Action<NetLocalDB> edit)
	{
		Play.ToLobby(device, db => { db.NumEnergyCandies = 3; edit(db); });
		Play.StartRun();
		Play.ToScene("InGame");
	}

	// Brought back: the runner fades in for 2.2 s, then runs.
	static void RunsOn()
	{
		EngineHost.Frames(70);
		Assert.NotEqual(Character.CONTROL.DEAD, Character.Self.Control);
		Assert.False(ResultWindow.Self.gameObject.activeSelf);
	}

	// The revives declined, up to the result with its score counted up.
	static void ToResult()
	{
		Play.DeclineRevives();
		EngineHost.Frames(90);
	}

	static int Label(string path)
	{
		return int.Parse(ResultWindow.Self.transform.FindChild(path).GetComponent<UILabel>().text, NumberStyles.Number);
	}

	[Fact]
	public void RevivesContinueTheRunOnceEachAndDecliningEndsIt()
	{
		Launch.Run(typeof(ResultTests), nameof(Revives), Launch.NewDevice());
		Launch.Run(typeof(ResultTests), nameof(NoFreeReviveLeft), Launch.NewDevice());
	}

	static void Revives(string device)
	{
		ToRun(device, db => { });
		Play.Offered(MianFeiLastRunWindows.Instance);
		MianFeiLastRunWindows.Instance.SendMessage("Ok");
		RunsOn();
		Assert.Equal(new[] { DateTime.Now.Day.ToString(), "1" }, NetModuleLocal.db.FuHuo);

		// The free revive is once a run; the paid one stays open while the charge is not paid.
		Play.Offered(AskLastrunWindow.Instance);
		AskLastrunWindow.Instance.SendMessage("Ok");
		EngineHost.Frames(5);
		Assert.Equal(Character.CONTROL.DEAD, Character.Self.Control);
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		BillingActivity.PayNext = true;
		AskLastrunWindow.Instance.SendMessage("Ok");
		RunsOn();

		Play.Offered(AskLastRunWindows.Instance);
		AskLastRunWindows.Instance.SendMessage("Cancel");
		Assert.True(Play.Until(() => ResultWindow.Self.gameObject.activeSelf, 30));
	}

	// Two free revives a day: with both taken the end offers the paid one.
	static void NoFreeReviveLeft(string device)
	{
		ToRun(device, db => db.FuHuo = new[] { DateTime.Now.Day.ToString(), "2" });
		Play.Offered(AskLastrunWindow.Instance);
		Assert.False(MianFeiLastRunWindows.Instance.IsShow);
	}

	[Fact]
	public void XpCountsThePlayNotTheWaitInTheReviveWindow()
	{
		int plain = (int)Launch.Run(typeof(ResultTests), nameof(RevivedXp), Launch.NewDevice(), 0f);
		Assert.InRange((int)Launch.Run(typeof(ResultTests), nameof(RevivedXp), Launch.NewDevice(), 30f), plain - 10, plain + 10);
	}

	static int RevivedXp(string device, float wait)
	{
		ToRun(device, db => { });
		Play.Offered(MianFeiLastRunWindows.Instance);
		EngineHost.Wait(wait);
		MianFeiLastRunWindows.Instance.SendMessage("Ok");
		RunsOn();
		Play.Offered(AskLastrunWindow.Instance);
		AskLastrunWindow.Instance.SendMessage("Cancel");
		Assert.True(Play.Until(() => ResultWindow.Self.gameObject.activeSelf, 30));
		EngineHost.Frames(90);
		return Label("label/XP");
	}

	[Fact]
	public void ResultIsSavedOnceAndTheLobbyShowsTheNewTotals()
	{
		Launch.Run(typeof(ResultTests), nameof(ResultToLobby), Launch.NewDevice());
	}

	static void ResultToLobby(string device)
	{
		ToRun(device, db => { db.NumCoins = 100; db.Highscore = 1000000; });
		int points = NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint;
		ToResult();
		int coins = Label("label/Coin"), xp = Label("label/XP"), score = Label("Score");
		Assert.True(coins > 0 && xp > 0 && score > 0);
		Assert.Equal(100 + coins, NetModuleLocal.db.NumCoins);
		Assert.Equal(xp, NetModuleLocal.db.Exp);
		Assert.Equal(1000000, NetModuleLocal.db.Highscore);
		Assert.Equal(score, AHPlayerPrefs.GetInt("LastPlayScore", 0));
		Assert.Equal(points + 10, (int)NetModuleLocal.db.mLotteryPointNifo.mLotteryPoint);
		Assert.Equal(coins, (int)NetModuleLocal.db.getRollDailyProcess().getCoin);

		ResultWindow.Self.Ok();
		Play.ToScene("OutGame");
		EngineHost.Frames(60);
		Assert.Equal(100 + coins, NetModuleLocal.db.NumCoins);
		Assert.Equal((100 + coins).ToString("N0"), Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Top/CoinBar/Label").text);
		Assert.Equal(string.Format("{0:N0}%", xp / 3f), Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Top/Level/LevelProgressBar/Label").text);
	}

	[Fact]
	public void PassingTheXpMarkLevelsUpAndABetterScoreIsTheBest()
	{
		Launch.Run(typeof(ResultTests), nameof(LevelUpAndBest), Launch.NewDevice());
	}

	static void LevelUpAndBest(string device)
	{
		ToRun(device, db => { db.Exp = 299; db.Highscore = 1; });
		ToResult();
		Assert.Equal(2, NetModuleLocal.db.Level);
		Assert.Equal(299 + Label("label/XP") - 300, NetModuleLocal.db.Exp);
		Assert.Equal(Label("Score"), NetModuleLocal.db.Highscore);

		// OK: the best score, the rank it rose to, the level-up, then the lobby.
		ResultWindow.Self.Ok();
		Assert.True(MyBestWindow.Self.IsShow);
		MyBestWindow.Self.SendMessage("Ok");
		Assert.True(Rankingup.Self.gameObject.activeSelf);
		// OK fades the rank out; shown again, the next OK fades it with the same fade
		Rankingup.Self.SendMessage("OK");
		EngineHost.Frames(15);
		Assert.False(Rankingup.Self.gameObject.activeSelf);
		Rankingup.Self.Show();
		Rankingup.Self.SendMessage("OK");
		Assert.Single(Rankingup.Self.GetComponents<TweenAlpha>());
		Rankingup.Self.SendMessage("Hide");
		Assert.True(LevelUpWindow.Self.IsShow);
		Assert.Equal("2", LevelUpWindow.Self.transform.FindChild("Level").GetComponent<UILabel>().text);
		LevelUpWindow.Self.SendMessage("Ok");
		Play.ToScene("OutGame");
	}

	[Fact]
	public void WalkTagPartnerRunsOnAndEachCharacterScoresItsOwnShare()
	{
		Launch.Run(typeof(ResultTests), nameof(WalkTag), Launch.NewDevice());
	}

	// Character 20 (skill 20: 2 % of its points) runs first, character 1 (skill 1: 1000 points) takes over.
	static void WalkTag(string device)
	{
		ToRun(device, db =>
		{
			db.CharacterInven.Add(new NetLocalDB.CharacterInfo() { Sid = 20, Level = 1 });
			db.UsedCharacterSid = 20;
			db.NextCharacterSid = 1;
			db.ItemInven.Add(new NetLocalDB.ItemInfo() { Sid = 3, Count = 1 });
		});
		Play.Offered(AskWalkTagWindow.Instance);
		AskWalkTagWindow.Instance.SendMessage("Ok");
		RunsOn();
		Assert.Equal(1, Character.Self.Data.Data.ID);
		Assert.Equal(0, NetModuleLocal.db.GetItem(3).Count);

		ToResult();
		Assert.Equal(1000 + Mathf.CeilToInt(Character.Self.FirstScore * 0.02f), Label("Score") - Label("label/scores/l1"));
	}
}
