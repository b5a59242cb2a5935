/*
 * Tests the lobby's reward windows, each case in a launch of its own and several as two launches
 * on one device, where the second reads back what the first saved. Seeds go through ToLobby's db
 * delegate. The windows are driven by SendMessage to OutGameManager and to the window objects.
 * Results are read from NetModuleLocal.db, Account, PlayerPrefs and labels. Where the wheel's
 * outcome would be random, reflection sets RollManager's private fields.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

// The lobby's reward systems: the lottery wheel, the lottery-point draw, attendance, the countdown gift, tasks, events.
public class LotteryTests
{
	/// <summary>
	/// Found afresh on each access rather than cached, so it follows the current scene's object.
	/// </summary>
	static GameObject Lobby
	{
		get { return GameObject.Find("OutGameManager"); }
	}

	[Fact]
	public void WheelGrantsThePrizeItLandsOnAndSellsThreeSpinsForFiftyDiamonds()
	{
		string device = Launch.NewDevice();
		string saved = (string)Launch.Run(typeof(LotteryTests), nameof(Wheel), device);
		// The second launch must read back the same spins, coins, diamonds and partner counts the
		// first ended with.
		Assert.Equal(saved, Launch.Run(typeof(LotteryTests), nameof(WheelAgain), device));
	}

	static string Wheel(string device)
	{
		// Today's free spin (daily goal 1) is taken. Bags bought and prize characters owned: the prizes are coins,
		// diamonds or partners; with three characters the stage goal "own 3 characters" gives one spin.
		Play.ToLobby(device, db =>
		{
			db.NumDiamonds = 60;
			db.RollFreshDay = DateTime.Now.DayOfYear;
			db.RollDailyTargetIds = "1,2,3,4,5";
			db.RollDailyFinishedIds = "1";
			db.RollStageTargetId = 3;
			db.GiftBagsState[1] = db.GiftBagsState[3] = db.GiftBagsState[4] = db.GiftBagsState[21] = "1";
			db.AddCharacter(15);
			db.AddCharacter(16);
		});
		NetLocalDB d = NetModuleLocal.db;
		GameObject window = GameObject.Find("TopLayer/Anchor/NewLotteryWindow");
		Lobby.SendMessage("ShowLottery");
		EngineHost.Frames(10);
		// Opening the wheel finds seeded stage goal 3 met and moves to goal 4. That goal gives the
		// one spin, since daily goal 1 is already used.
		Assert.Equal(4, d.RollStageTargetId);
		Assert.Equal(1, d.RollCountLeft);

		window.SendMessage("startRun");
		// 3 s lets the spin come to rest.
		EngineHost.Wait(3);
		// the wheel has stopped with the prize at the top
		UISprite top = null;
		// Of the eight prize sprites, the one highest on screen is taken as the landed prize and
		// matched to mReward by "turnplate_icon" plus its id.
		for (int i = 1; i <= 8; i++)
		{
			UISprite s = Play.Find<UISprite>("TopLayer/Anchor/NewLotteryWindow/Right/Turnplate/Turnplate_Pic/Turnplate_prize/Prize_0" + i);
			if (top == null || s.transform.position.y > top.transform.position.y)
				top = s;
		}
		RollManager.RMData prize = RollManager.Instance.mReward.Find(r => "turnplate_icon" + r.id == top.spriteName);
		// Balances are read before the prize dialog's OK, which is where the prize is granted. A
		// partner prize raises that partner by one level, counting from 0 if it is not owned.
		int coins = d.NumCoins, diamonds = d.NumDiamonds, partnerLevel = d.GetCandymon(prize.itemId) == null ? 0 : d.GetCandymon(prize.itemId).Level;
		GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		Assert.Equal(0, d.RollCountLeft);
		Assert.Equal(coins + (prize.type == RollManager.RMType.Money ? prize.num : 0), d.NumCoins);
		Assert.Equal(diamonds + (prize.type == RollManager.RMType.Diamond ? prize.num : 0), d.NumDiamonds);
		if (prize.type == RollManager.RMType.Partner)
			Assert.Equal(partnerLevel + 1, d.GetCandymon(prize.itemId).Level);

		// no spins left: the lobby's badge goes, and the tap offers three for 50 diamonds
		GameObject badge = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Lottery/alert");
		window.SendMessage("Hide");
		Assert.False(badge.activeSelf);
		Lobby.SendMessage("ShowLottery");
		diamonds = d.NumDiamonds;
		window.SendMessage("startRun");
		// Yes buys three spins for 50 diamonds, and the account's cash must match the db. For
		// example, a coin prize leaves the seeded 60 diamonds, which drop to 10.
		GameObject.Find("SysDlg_YesNo").SendMessage("OnYes");
		Assert.Equal(diamonds - 50, d.NumDiamonds);
		Assert.Equal(d.NumDiamonds, Account.Instance.Cash);
		Assert.Equal(3, d.RollCountLeft);
		window.SendMessage("Hide");
		Assert.True(badge.activeSelf);
		Assert.Equal("3", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Lottery/alert/Label").text);
		// Null skips the relaunch, so the same summary is built from this launch's state for the
		// comparison.
		return WheelAgain(null);
	}

	static string WheelAgain(string device)
	{
		if (device != null)
			Play.ToLobby(device);
		NetLocalDB d = NetModuleLocal.db;
		return d.RollCountLeft + " " + d.NumCoins + " " + d.NumDiamonds + " " + d.CandymonInven.Count + " " + d.CandymonInven.FindAll(c => c.Level > 1).Count;
	}

	[Fact]
	public void TheFreeDailySpinComesBackWhenTheDayTurnsWithTheLobbyOpen()
	{
		Launch.Run(typeof(LotteryTests), nameof(NextDaysFreeSpin), Launch.NewDevice());
	}

	static void NextDaysFreeSpin(string device)
	{
		// today's free spin (daily goal 1) is taken when the wheel opens; it is closed, and the day turns
		Play.ToLobby(device, db =>
		{
			db.RollFreshDay = DateTime.Now.DayOfYear;
			db.RollDailyTargetIds = "1,2,3,4,5";
			db.RollDailyFinishedIds = "1";
		});
		NetLocalDB d = NetModuleLocal.db;
		Lobby.SendMessage("ShowLottery");
		EngineHost.Frames(10);
		int left = d.RollCountLeft;
		GameObject.Find("TopLayer/Anchor/NewLotteryWindow").SendMessage("Hide");
		// Moving RollFreshDay back to yesterday makes the reopened wheel treat today as new. It
		// gives one more spin, and RollDailyFinishedIds is expected to read "1" again.
		d.RollFreshDay = DateTime.Now.AddDays(-1).DayOfYear;
		Lobby.SendMessage("ShowLottery");
		EngineHost.Frames(10);
		Assert.Equal(left + 1, d.RollCountLeft);
		Assert.Equal("1", d.RollDailyFinishedIds);
	}

	[Fact]
	public void TheWheelsDiscountPrizeChargesTheDiscountRowForItsBag()
	{
		Launch.Run(typeof(LotteryTests), nameof(DiscountPrize), Launch.NewDevice());
	}

	// The wheel stopped on prize 15, the lyre-woman bag at a discount (set, as the board's order is random), twice:
	// unpaid, then paid. A charge gives its pay row an order id (otherid).
	static void DiscountPrize(string device)
	{
		Play.ToLobby(device);
		BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
		// mData is read by reflection as a dictionary keyed by prize id; entry 15 is written into
		// randedData so that rolldone acts as if the wheel stopped there.
		object prize = ((IDictionary)typeof(RollManager).GetField("mData", own).GetValue(RollManager.Instance))[15];
		Lobby.SendMessage("ShowLottery");
		int coins = Account.Instance.Coin;
		foreach (bool paid in new[] { false, true })
		{
			typeof(RollManager).GetField("randedData", own).SetValue(RollManager.Instance, prize);
			GameObject.Find("TopLayer/Anchor/NewLotteryWindow").SendMessage("rolldone");
			// The Yes/No the prize raises is answered No, and Buy is then sent to the lyre-woman
			// bag window directly.
			GameObject.Find("SysDlg_YesNo").SendMessage("OnNo");
			// PayNext decides whether the next charge succeeds. Unpaid leaves bag state "0" and
			// the coins unchanged, with an OK dialog to dismiss. Paid sets "1" and adds 18888
			// coins.
			BillingActivity.PayNext = paid;
			GiftBox_lyrewoman.Self.SendMessage("Buy");
			EngineHost.Frames(15);
			Assert.Equal(paid ? "1" : "0", NetModuleLocal.db.GiftBagsState[21]);
			Assert.Equal(coins + (paid ? 18888 : 0), Account.Instance.Coin);
			if (!paid)
				GameObject.Find("SysDlg_OK").SendMessage("OnOk");
		}
		// The order id landed on the Discount row, while the bag's own row kept "0".
		Assert.NotEqual("0", SRPayManager.mDatas[(int)SRPayManager.PayType.Discount].otherid);
		Assert.Equal("0", SRPayManager.mDatas[(int)SRPayManager.PayType.GiftBox_LyreWoman].otherid);
		// a bag the lobby opens charges its own row
		GiftBox1yuanWindow.Self.Show();
		GiftBox1yuanWindow.Self.SendMessage("Buy");
		Assert.NotEqual("0", SRPayManager.mDatas[(int)SRPayManager.PayType.GiftBox_SuperGodLight].otherid);
	}

	[Fact]
	public void HundredLotteryPointsDrawAFortuneCandyAndLeaveTheRest()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(LotteryTests), nameof(PointDraw), device);
		Assert.Equal("30 2", Launch.Run(typeof(LotteryTests), nameof(PointsLeft), device));
	}

	static void PointDraw(string device)
	{
		// With 130 points one draw at 100 leaves 30 and raises partner 1 to level 2; the second
		// launch reads "30 2" back.
		Play.ToLobby(device, db => db.SetLotteryPoint(130));
		Lobby.SendMessage("activityPanelWindow");
		EngineHost.Frames(10);
		Assert.Equal("(130/100)", Play.Find<UILabel>("TopLayer/Anchor/lottery/progressLabel").text);
		GameObject button = GameObject.Find("TopLayer/Anchor/lottery/lotteryButton");
		// Notify's result is asserted: true while the points reach 100, false once only 30 remain.
		Assert.True(UICamera.Notify(button, "OnClick", null));
		EngineHost.Frames(10);
		Assert.Equal("(30/100)", Play.Find<UILabel>("TopLayer/Anchor/lottery/progressLabel").text);
		// below 100 the button takes no tap
		Assert.False(UICamera.Notify(button, "OnClick", null));
		Assert.Equal(2, Account.Instance.GetPartnerLv(1));
	}

	static string PointsLeft(string device)
	{
		Play.ToLobby(device);
		return SRUserData.Instance.mLotteryPoint + " " + NetModuleLocal.db.GetCandymon(1).Level;
	}

	[Fact]
	public void AttendanceGrantsTheDaysRewardOnceADayAndTheNextDaysTheNextDay()
	{
		string device = Launch.NewDevice();
		// the first sign-in: the welcome bonus (6666 coins, 5 energy candies, 3 coaster boosters) and day 1's 4000 coins
		Assert.Equal("1 10666 8 20 3", Launch.Run(typeof(LotteryTests), nameof(Attendance), device, false, true));
		// A second launch on the same day shows no window and changes nothing.
		Assert.Equal("1 10666 8 20 3", Launch.Run(typeof(LotteryTests), nameof(Attendance), device, false, false));
		// the next day: day 2's 4 energy candies
		Assert.Equal("2 10666 12 40 3", Launch.Run(typeof(LotteryTests), nameof(Attendance), device, true, true));
	}

	static string Attendance(string device, bool nextDay, bool due)
	{
		Play.ToLobby(device, db =>
		{
			// Rewriting the "time" pref to yesterday's day of year makes this launch count as the
			// next day.
			if (nextDay)
				PlayerPrefs.SetInt("time", DateTime.Now.AddDays(-1).DayOfYear);
		});
		GameObject window = GameObject.Find("TopLayer/Anchor/SRAttendanceWindow");
		Assert.Equal(due, window.activeSelf);
		if (due)
		{
			int days = PlayerPrefs.GetInt("getday");
			// The message shows this round's sign-ins and the days left of 7: after 1 sign-in, 6.
			Assert.Equal(string.Format("本轮累计签到{0}次，{1}天后重置", days, 7 - days), Play.Find<UILabel>("TopLayer/Anchor/SRAttendanceWindow/mMainWindow/mMessageLabel").text);
			// Get is sent twice, and the results show the second adds nothing. On day 2, candies
			// go from 8 to 12 and lottery points from 20 to 40.
			window.SendMessage("Get");
			window.SendMessage("Get");
			EngineHost.Frames(2);
		}
		NetLocalDB d = NetModuleLocal.db;
		return PlayerPrefs.GetInt("getday") + " " + d.NumCoins + " " + d.NumEnergyCandies + " " + (int)d.mLotteryPointNifo.mLotteryPoint + " " + d.GetItem((int)SysTable.BOOSTER.TYPE.ZETCOASTER).Count;
	}

	[Fact]
	public void CountdownGiftIsClaimedAtZeroThenTheNextMarkCountsDown()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(LotteryTests), nameof(Countdown), device, true);
		Launch.Run(typeof(LotteryTests), nameof(Countdown), device, false);
	}

	static void Countdown(string device, bool due)
	{
		// the next launch: an energy candy refill started 9 minutes ago does not shorten the countdown
		Play.ToLobby(device, db =>
		{
			if (due)
			{
				// A Countdown of 0 makes the gift due at once; the second launch instead seeds a
				// candy refill and keeps the saved countdown.
				PlayerPrefs.SetInt("Countdown", 0);
				return;
			}
			db.NumEnergyCandies = 1;
			db.EnergyCandyDate = DateTime.Now.AddMinutes(-9);
		});
		const string path = "UI Root/Camera/CenterAnchor/Root/ReadyMenu/TheCountdown";
		// The Petdraw badge shows only while the gift is due. getMyGift is sent in both launches,
		// and after the second, character 11 must still be absent and Mark still 1.
		Assert.Equal(due, GameObject.Find(path + "/Petdraw").activeSelf);
		GameObject.Find(path).SendMessage("getMyGift");
		EngineHost.Frames(2);
		// Mark 0's gift is character 2, once; the next mark is 600 s away
		Assert.NotNull(NetModuleLocal.db.GetCharacter(2));
		Assert.Null(NetModuleLocal.db.GetCharacter(11));
		Assert.Equal(1, PlayerPrefs.GetInt("Mark"));
		// The label parses as a TimeSpan; 590 to 600 s allows for time elapsed since the mark was
		// set.
		TimeSpan left = TimeSpan.Parse(Play.Find<UILabel>(path + "/mLifeCountText").text);
		Assert.InRange(left.TotalSeconds, 590, 600);
	}

	[Fact]
	public void AFinishedTaskIsRewardedOnce()
	{
		string device = Launch.NewDevice();
		Launch.Run(typeof(LotteryTests), nameof(Task), device);
		Assert.Equal(1000, Launch.Run(typeof(LotteryTests), nameof(TaskAgain), device));
	}

	static void Task(string device)
	{
		// At level 2, the level-2 task in slot 3 is done. It shows its claim object, and the badge
		// reads 1; Ok then pays 1000 coins.
		Play.ToLobby(device, db => db.Level = 2);
		Lobby.SendMessage("ShowMainTask");
		EngineHost.Frames(5);
		GameObject slot = GameObject.Find("TopLayer/Anchor/SRMainTaskWindow/List/3");
		Assert.Equal("将账号等级升到2级", Play.Find<UILabel>("TopLayer/Anchor/SRMainTaskWindow/List/3/mTaskDesLabel").text);
		Assert.True(slot.transform.Find("mGetObj").gameObject.activeSelf);
		GameObject badge = GameObject.Find("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MainTaskButton/alert");
		Assert.Equal("1", Play.Find<UILabel>("UI Root/Camera/CenterAnchor/Root/ReadyMenu/MainTaskButton/alert/Label").text);
		Assert.True(badge.activeSelf);
		slot.SendMessage("Ok");
		EngineHost.Frames(5);
		Assert.Equal(1000, NetModuleLocal.db.NumCoins);
		Assert.False(badge.activeSelf);
		// the level chain moves on to its next task, not yet done
		Assert.Equal("将账号等级升到3级", Play.Find<UILabel>("TopLayer/Anchor/SRMainTaskWindow/List/3/mTaskDesLabel").text);
		Assert.False(slot.transform.Find("mGetObj").gameObject.activeSelf);
	}

	static int TaskAgain(string device)
	{
		Play.ToLobby(device);
		Lobby.SendMessage("ShowMainTask");
		EngineHost.Frames(5);
		// The claimed task is gone from the next launch's task data, and the coins are still 1000.
		Assert.False(SRUserData.Instance.mMainTaskData.Exists(t => t.desc == "将账号等级升到2级"));
		return NetModuleLocal.db.NumCoins;
	}

	[Fact]
	public void AnEventWhoseConditionIsMetIsCompleted()
	{
		string device = Launch.NewDevice();
		// Events are seeded in the first launch and read back in the second. Event 1, needing
		// level 1, completes; event 2, needing level 5, stays incomplete.
		Assert.Equal("1 True 2 False", Launch.Run(typeof(LotteryTests), nameof(Events), device, true));
		Assert.Equal("1 True 2 False", Launch.Run(typeof(LotteryTests), nameof(Events), device, false));
	}

	static string Events(string device, bool seed)
	{
		Play.ToLobby(device, db =>
		{
			if (!seed)
				return;
			db.Events.Add(new DataEventInfo() { idx = 1, startDate = DateTime.Now.AddDays(-1), endDate = DateTime.Now.AddDays(1), conditionType = eConditionType.PLAYER_LEVEL, conditionValue = 1 });
			db.Events.Add(new DataEventInfo() { idx = 2, startDate = DateTime.Now.AddDays(-1), endDate = DateTime.Now.AddDays(1), conditionType = eConditionType.PLAYER_LEVEL, conditionValue = 5 });
		});
		// 2 s lets the event check run before the db is read.
		EngineHost.Wait(2);
		return string.Join(" ", NetModuleLocal.db.MyEvents.ConvertAll(e => e.idx + " " + e.iscomplete));
	}
}
