/*
 * Register gives EngineHost one builder per scene name, and each builder calls EngineHost.Make
 * with an object path and the component types for it. The lobby and run windows come from
 * sLobbyWindows and sRunWindows, each made under a fixed parent at its class name. sLobbyLists
 * adds one draggable panel with nine numbered rows for each list. Calls within a builder run in
 * order, and the task and gift-pet slots come before the lobby window loop so that they start
 * before their windows. InGame, Tutorial and Tutorial2 share one builder, which differs only by
 * the tutorial picture window.
 */
using System;
using UnityEngine;

// The scene table: for each scene the code loads, the objects it holds and their components,
// by the names and paths the code finds them at.
public static class Scenes
{
	/// <summary>
	/// Each type is made at TopLayer/Anchor/ plus its class name, for example
	/// TopLayer/Anchor/SRSysNoticeManager. Renaming a class therefore moves its object's path.
	/// </summary>
	static readonly Type[] sLobbyWindows =
	{
		typeof(ActivityLotteryDescWindow), typeof(AddFriendWindow), typeof(BoastSendWindowFromOutGame), typeof(BonusTipWindow),
		typeof(BuyAbWindow), typeof(BuyOkWindow), typeof(BuyWindow), typeof(CandyLifeShop), typeof(CandySendWindow),
		typeof(CandylifeshopWindow), typeof(CandymonBookWindow), typeof(CandymonPickCoinWindow), typeof(CandymonPickLevelupWindow),
		typeof(CandymonPickOkWindow), typeof(CreateUserWindow), typeof(DelGameFriendSendWindow), typeof(DiscountStoreWindow),
		typeof(FortuneAskWindow), typeof(FortunePointSendWindow), typeof(GemSendAskWindow), typeof(GemSendWindow),
		typeof(GiftBox1yuanWindow), typeof(GiftBoxBinrollWindow), typeof(GiftBoxNewplayerWindow), typeof(GiftBoxVipWindow),
		typeof(GiftBox_lyrewoman), typeof(GiftBoxredhatWindow), typeof(GiftTipsWindow), typeof(InviteAcceptWindow),
		typeof(InviteDeleteWindow), typeof(InviteSendWindow), typeof(MailNoticeWindow), typeof(MessageWindow),
		typeof(NewLotteryWindow), typeof(OkWindow), typeof(OptionWindow), typeof(QnAWindow), typeof(SRAddSweetFriendWindow),
		typeof(SRAttendanceWindow), typeof(SRGiftCodeResult), typeof(SRGiftCodeWindow), typeof(SRMailContentWindow), typeof(SRMailManager),
		typeof(SRMainTaskWindow), typeof(SRPartnerGiftWindow), typeof(SRPlayerInfoWindow), typeof(SRSysNoticeManager),
		typeof(SRUserHeadWindow), typeof(SendOkWindow), typeof(SubTutorialWindow), typeof(TheCountTipsWindow),
		typeof(TimeLimitGiftWindowsredhat), typeof(TimeLimitWindowsbinluo), typeof(TimeLimitWindowsonekey), typeof(TutorialPictureWindow), typeof(TutorialWindow),
		typeof(UpgradeTipsWindow), typeof(WalktagWindow), typeof(WeekRankWindow), typeof(WorldGameFriendWindows),
	};

	/// <summary>
	/// Made under UI Root/Camera/CenterAnchor/ in each of the three run scenes. WeeklyBestWindow's
	/// Ok calls ResultWindow.Self.Ok, and ResultWindow is in this same list.
	/// </summary>
	static readonly Type[] sRunWindows =
	{
		typeof(ResultWindow), typeof(ResumCountWindow), typeof(Rankingup), typeof(RankingUpWindow), typeof(InGameOutWindow),
		typeof(FirstAskWindow), typeof(AskWalkTagWindow), typeof(AskWalktagWindows), typeof(AskLastrunWindow),
		typeof(AskLastRunWindows), typeof(MianFeiLastRunWindows), typeof(MianfeiLastRunWindows1), typeof(MyBestWindow),
		typeof(LevelUpWindow), typeof(WeeklyBestWindow), typeof(CandyRevelWindow),
	};

	// The lobby's scrolled lists: the panel and its nine rows.
	static readonly (string, Type)[] sLobbyLists =
	{
		("TopLayer/Anchor/SRMailManager/SweetMailWindow/List", typeof(MailSweetySlot)),
		("TopLayer/Anchor/SRMailManager/FriendMailWindow/List", typeof(MailFriendSlot)),
		("TopLayer/Anchor/SRMailManager/SysMailWindow/List", typeof(MailSystemSlot)),
		("TopLayer/Anchor/WorldGameFriendWindows/List", typeof(GameFriendSlot)),
		("TopLayer/Anchor/GemSendWindow/List/UIGrid", typeof(GemSendSlot)),
	};

	public static void Register()
	{
		EngineHost.RegisterScene("Boot", () => EngineHost.Make("BootLoader", typeof(BootLoader)));
		EngineHost.RegisterScene("Init", () =>
		{
			EngineHost.Make("Main Camera", typeof(Camera));
			EngineHost.Make("Splash", typeof(Splash));
		});
		EngineHost.RegisterScene("Gate", () =>
		{
			EngineHost.Make("GameGate", typeof(GameGate));
			EngineHost.Make("SRUserData", typeof(SRUserData));
			EngineHost.Make("SRAlertManager", typeof(SRAlertManager));
			EngineHost.Make("UI Root/Camera/CenterAnchor/ServiceAgreements", typeof(ServiceAgreements));
			EngineHost.Make("UI Root/Camera/CenterAnchor/QuitWindow", typeof(GameGateQuitWindow));
		});
		EngineHost.RegisterScene("GameLoading", () => EngineHost.Make("GameLoader", typeof(GameLoader)));
		EngineHost.RegisterScene("OutGameLoading", () => EngineHost.Make("OutGameLoader", typeof(OutGameLoader)));
		EngineHost.RegisterScene("OutGame", () =>
		{
			EngineHost.Make("OutGameManager", typeof(OutGameManager));
			// LevelMaxTextRoot and FPointTextRoot each get a TweenScale.
			EngineHost.Make("UI Root/Camera/CenterAnchor/Top/LevelMaxTextRoot", typeof(TweenScale));
			EngineHost.Make("UI Root/Camera/CenterAnchor/Top/FPointTextRoot", typeof(TweenScale));
			EngineHost.Make("UI Root/Camera/CenterAnchor/Root/ReadyMenu/TheCountdown", typeof(TheCountdown));
			EngineHost.Make("UI Root/Camera/CenterAnchor/Root/ReadyMenu/shopflag", typeof(shopflag));
			EngineHost.Make("SRPayManager", typeof(SRPayManager));
			EngineHost.Make("RollManager", typeof(RollManager));
			// Makes Back0 to Back4.
			for (int i = 0; i < 5; i++)
				EngineHost.Make("TopLayer/Anchor/Back" + i, typeof(UITopBack));
			EngineHost.Make("TopLayer/Anchor/NetReqWindow", typeof(NetReqWindow));
			EngineHost.Make("TopLayer/Anchor/GameOutWindow/OutBtn", typeof(UIButton));
			EngineHost.Make("TopLayer/Anchor/GameOutWindow", typeof(GameOutWindow));
			// Each of the three lists gets five slots, Offset/0 to Offset/4.
			for (int i = 0; i < 5; i++)
			{
				EngineHost.Make("ListRoot/CharacterList/Anchor/Offset/" + i, typeof(CharacterSlot));
				EngineHost.Make("ListRoot/PartnerList/Anchor/Offset/" + i, typeof(PartnerSlot));
				EngineHost.Make("ListRoot/WalkTagCharacterList/Anchor/Offset/" + i, typeof(WalkTagSlot));
			}
			// Seven attendance slots, numbered 0 to 6.
			for (int i = 0; i < 7; i++)
				EngineHost.Make("TopLayer/Anchor/SRAttendanceWindow/mMainWindow/" + i, typeof(SRAttendanceSlot));
			EngineHost.Make("TopLayer/Anchor/TutorialHomeWindow", typeof(TutorialHomeManager));
			EngineHost.Make("TopLayer/Anchor/lottery", typeof(LotteryManager));
			// the task list's slots start before their window hides itself
			EngineHost.Make("TopLayer/Anchor/SRMainTaskWindow/List", typeof(UIDraggablePanel));
			// Nine task rows, 0 to 8, each made with both a UIDragPanelContents and an
			// SRMainTaskSlot, under the panel made just above.
			for (int i = 0; i < 9; i++)
				EngineHost.Make("TopLayer/Anchor/SRMainTaskWindow/List/" + i, typeof(UIDragPanelContents), typeof(SRMainTaskSlot));
			// the gift pets' slots, one a SRUserData.mGiftPartnerArr entry, start before their window hides itself
			for (int i = 0; i < 2; i++)
				EngineHost.Make("TopLayer/Anchor/SRPartnerGiftWindow/" + i, typeof(SRGiftPartnerSlot));
			// This loop comes after the task and gift-pet slots, so those slots exist before
			// SRMainTaskWindow and SRPartnerGiftWindow are made.
			foreach (Type t in sLobbyWindows)
				EngineHost.Make("TopLayer/Anchor/" + t.Name, t);
			// Eight ranking rows, 0 to 7.
			for (int i = 0; i < 8; i++)
				EngineHost.Make("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Ranking/List/" + i, typeof(FriendSlot));
			// The heads are numbered 1 to 5, not from 0.
			for (int i = 1; i <= 5; i++)
				EngineHost.Make("TopLayer/Anchor/SRUserHeadWindow/Heads/" + i, typeof(SRPlayerHeadSlot));
			// Each list gets its panel, then rows 0 to 8 under it, for example
			// GemSendWindow/List/UIGrid/0. These come after the lobby windows made above.
			foreach ((string list, Type row) in sLobbyLists)
			{
				EngineHost.Make(list, typeof(UIDraggablePanel));
				for (int i = 0; i < 9; i++)
					EngineHost.Make(list + "/" + i, row);
			}
		});
		// Since C# 5, a foreach variable is fresh on each pass, so each scene's lambda captures
		// its own level and the tutorial-window check sees that scene's name.
		foreach (string level in new[] { "InGame", "Tutorial", "Tutorial2" })
			EngineHost.RegisterScene(level, () =>
			{
				EngineHost.Make("InGameManager", typeof(InGameManager));
				// Made by name alone, with no component types.
				EngineHost.Make("Character");
				EngineHost.Make("LevelViewer", typeof(LevelViewer));
				EngineHost.Make("SRPayManager", typeof(SRPayManager));
				EngineHost.Make("RollManager", typeof(RollManager));
				EngineHost.Make("UI Root/Camera/CenterAnchor/NetReqWindow", typeof(NetReqWindow));
				// Only Tutorial and Tutorial2 get the picture window.
				if (level != "InGame")
					EngineHost.Make("UI Root/Camera/CenterAnchor/TutorialPictureWindow", typeof(TutorialPictureWindow));
				foreach (Type t in sRunWindows)
					EngineHost.Make("UI Root/Camera/CenterAnchor/" + t.Name, t);
				// The same path as the ResultWindow made by the loop above, this time with a
				// TweenScale.
				EngineHost.Make("UI Root/Camera/CenterAnchor/ResultWindow", typeof(TweenScale));
				for (int i = 0; i < 5; i++)
					EngineHost.Make("UI Root/Camera/CenterAnchor/Back" + i, typeof(UITopBack));
			});
		EngineHost.RegisterScene("RetourToGate", () => EngineHost.Make("RetourToGate", typeof(RetourToGate)));
	}
}
