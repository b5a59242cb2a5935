/*
 * Runs whole launches through Launch.Run, each fact on its own new device from Launch.NewDevice,
 * and the static bodies run inside that launch with its device id. ToRun seeds the saved record
 * through Play.ToLobby and presses start. The bodies then follow the scene changes and assert on
 * Account, the saved NetLocalDB and UI objects found by their hierarchy paths.
 */
using System;
using UnityEngine;
using Xunit;

// A run from the lobby's start button: the energy candy, GameLoading, then the run until it ends.
public class RunTests
{
	[Fact]
	public void StartGame_UsesACandy_AndTheRunGoesOnUntilTheHeartsAreGone()
	{
		Launch.Run(typeof(RunTests), nameof(StartAndRun), Launch.NewDevice());
	}

	[Fact]
	public void StartGame_WithoutCandies_OffersTheCandyShopAndStartsNoRun()
	{
		Launch.Run(typeof(RunTests), nameof(NoCandies), Launch.NewDevice());
	}

	[Fact]
	public void ShieldBooster_GivesTheHeartTheFirstHurdleTakes()
	{
		Launch.Run(typeof(RunTests), nameof(ShieldBooster), Launch.NewDevice());
	}

	/// <summary>
	/// candies is written before the lobby loads. Setting the date to now means no time has passed,
	/// so the refill adds nothing before start is pressed.
	/// </summary>
	static void ToRun(string device, int candies, Action<NetLocalDB> edit = null)
	{
		Play.ToLobby(device, db =>
		{
			db.NumEnergyCandies = candies;
			db.EnergyCandyDate = DateTime.Now;
			// The edit runs after the candy fields, so a caller's edit overrides them.
			if (edit != null)
				edit(db);
		});
		Play.StartRun();
	}

	static void StartAndRun(string device)
	{
		ToRun(device, 3);
		Play.ToScene("GameLoading");
		// Start spends one candy, so 3 becomes 2 in Account by the time the loading scene appears.
		Assert.Equal(2, Account.Instance.Life);
		// Reloading from storage shows the spend was saved, not only held in memory.
		NetModuleLocal.db.Load();
		Assert.Equal(2, NetModuleLocal.db.NumEnergyCandies);
		Play.ToScene("InGame");
		Assert.Equal("LevelSequence", GameSystem.Instance.Sequence.Name);
		Character runner = Character.Self;

		// A press that falls through to the runner jumps.
		EngineHost.Frames(5);
		// The press goes straight to the runner's OnPress. Six frames later it must be above 150
		// in y.
		runner.SendMessage("OnPress", true);
		EngineHost.Frames(6);
		Assert.True(runner.Transform.position.y > 150f);

		// Pause stops the run; resume counts 3, 2, 1 before it goes on.
		GameObject manager = GameObject.Find("InGameManager");
		manager.SendMessage("Pause");
		// A ground piece's position is recorded to show the level does not scroll while the time
		// scale is 0.
		Vector3 ground = LevelViewer.Self.Managed[0].transform.position;
		EngineHost.Frames(30);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(ground, LevelViewer.Self.Managed[0].transform.position);
		manager.SendMessage("Resume");
		EngineHost.Frames(2);
		Assert.Equal("pause_3", ResumCountWindow.Self.mText.spriteName);
		// After 1.2 s the count shows 2. Two seconds more and the window is gone, with the time
		// scale back at 1.
		EngineHost.Wait(1.2f);
		Assert.Equal("pause_2", ResumCountWindow.Self.mText.spriteName);
		EngineHost.Wait(2f);
		Assert.False(ResumCountWindow.Self.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		// Without jumping it gathers what lies low and runs into the hurdles: each takes a heart.
		Assert.True(Play.Until(() => runner.Status.Shield < 3, 300));
		// The first hurdle takes the shield from 3 to 2 and hides the heart in the second life
		// slot.
		Assert.Equal(2, runner.Status.Shield);
		Assert.False(GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/Slot2/Heart").activeSelf);
		Assert.True(Play.Until(() => runner.Control == Character.CONTROL.DEAD, 900));
		Assert.True(InGameManager.Self.Score > 0 && InGameManager.Self.Coin > 0);
		// The HUD shows the run's coins in N0 format, for example 1,234.
		Assert.Equal(InGameManager.Self.Coin.ToString("N0"), Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Top/Coin/Text").text);
		// The run ends in ShowResultWindow: today's free revive is offered.
		Assert.True(Play.Until(() => MianFeiLastRunWindows.Instance.IsShow, 90));
		// FuHuo[0] holds the day of the month that the free-revive count belongs to.
		Assert.Equal(DateTime.Now.Day.ToString(), NetModuleLocal.db.FuHuo[0]);
	}

	static void NoCandies(string device)
	{
		// With no candies, start is refused in the lobby. The 15 diamonds are enough for the first
		// pack at 10.
		ToRun(device, 0, db => db.NumDiamonds = 15);
		EngineHost.Frames(60);
		Assert.True(MessageWindow.Self.IsShow);
		// StringTable entry 350 is the refusal text. The scene stays OutGame and no network
		// request window opens.
		Assert.Equal(StringTable.Get(350), Play.Find<UILabel>("TopLayer/Anchor/MessageWindow/Text").text);
		Assert.Equal("OutGame", Application.loadedLevelName);
		Assert.Equal(0, NetModuleLocal.db.NumEnergyCandies);
		Assert.False(NetReqWindow.Self.shown);
		// the message leads to the candy tab: the SHOP table's three candy packs, the first 5 for 10 diamonds
		MessageWindow.Self.SendMessage("Ok");
		EngineHost.Frames(5);
		Assert.True(GameObject.Find("ListRoot/EnegyCandyList/View Camera").camera.enabled);
		EnegyCandySlot[] packs = GameObject.Find("ListRoot/EnegyCandyList/Anchor/Offset").GetComponentsInChildren<EnegyCandySlot>();
		Assert.Equal(3, packs.Length);
		packs[0].SendMessage("Buy");
		EngineHost.Frames(5);
		Assert.Equal(5, NetModuleLocal.db.NumEnergyCandies);
		// The first pack gives 0 + 5 = 5 candies and leaves 15 − 10 = 5 diamonds, read through
		// Account.Cash.
		Assert.Equal(5, Account.Instance.Cash);
	}

	static void ShieldBooster(string device)
	{
		// One shield booster is put in the inventory, and starting the run consumes it.
		ToRun(device, 3, db => db.ItemInven.Add(new NetLocalDB.ItemInfo() { Sid = (int)SysTable.BOOSTER.TYPE.SHIELD, Count = 1 }));
		Play.ToScene("InGame");
		EngineHost.Frame();
		Character runner = Character.Self;
		// The booster adds a fourth heart to the usual three, and both counts of the booster item
		// drop to 0.
		Assert.Equal(4, runner.Status.Shield);
		Assert.Equal(0, NetModuleLocal.db.GetItem((int)SysTable.BOOSTER.TYPE.SHIELD).Count);
		Assert.Equal(0, Account.Instance.GetBoosterItemCount(SysTable.BOOSTER.TYPE.SHIELD));
		Assert.True(Play.Until(() => runner.Status.Shield < 4, 300));
		// The wait lets the hit resolve. The shield is then 3, the runner's Control is NONE, and
		// the second slot's heart is still shown.
		EngineHost.Wait(1f);
		Assert.Equal(3, runner.Status.Shield);
		Assert.Equal(Character.CONTROL.NONE, runner.Control);
		Assert.True(GameObject.Find("UI Root/Camera/CenterAnchor/Top/Life/Slot2/Heart").activeSelf);
	}
}
