/*
 * Exercises the lobby's social windows against GameServer.Store. Each body seeds the store before
 * the launch reaches the lobby, then inspects the store's mails, requests and friend links. Lobby
 * adds the local player, runs the seed, then enters the lobby, so the seeded data is in place when
 * the lobby loads. Tap sends a handler with RequireReceiver, so a missing handler raises an error
 * instead of passing silently, then waits ten frames. Dialog reads the pushed system dialog and
 * closes it.
 */
using System;
using UnityEngine;
using Xunit;

// Mail, friends, ranking, gift codes and profile in the lobby, against the game server's stand-in seeded by each test.
public class SocialTests
{
	/// <summary>
	/// Mail is the mail manager's path prefix and Board is the friend ranking list's. Their
	/// children are rows named by number.
	/// </summary>
	const string Mail = "TopLayer/Anchor/SRMailManager/", Board = "UI Root/Camera/CenterAnchor/Root/ReadyMenu/Ranking/List/";

	// The returning player (the store's first player, the id Play.Returning logs in with) in the lobby.
	static GameServerStore.Player Lobby(string device, Action<GameServerStore.Player> seed)
	{
		// This is the first AddPlayer call of each test, and seeds add other players only after
		// it.
		GameServerStore.Player me = GameServer.Store.AddPlayer("me");
		seed(me);
		Play.ToLobby(device);
		return me;
	}

	static GameServerStore.Player Friend(GameServerStore.Player me, string sdk, int weeklyScore)
	{
		GameServerStore.Player p = GameServer.Store.AddPlayer(sdk);
		// The weekly score is what the friend board ranks by. The friendship is stored on both
		// players.
		p.Data["weeklyMaxScore"] = weeklyScore;
		me.Friends.Add(p.Id);
		p.Friends.Add(me.Id);
		return p;
	}

	static void Tap(string path, string method)
	{
		GameObject.Find(path).SendMessage(method, SendMessageOptions.RequireReceiver);
		// The ten frames let the handler's effects reach the UI before the next assertion.
		EngineHost.Frames(10);
	}

	static string Text(string path)
	{
		return Play.Find<UILabel>(path).text;
	}

	// The dialog on top, answered.
	static string Dialog()
	{
		Assert.True(SysDlg.IsPushedAny);
		// The text is read before OnOk closes the dialog.
		string text = Text("SysDlg_OK/Text");
		Tap("SysDlg_OK", "OnOk");
		return text;
	}

	[Fact]
	public void MailListsGiftsCandiesAndRequestsAndGrantsEachOnce()
	{
		Launch.Run(typeof(SocialTests), nameof(MailBody), Launch.NewDevice());
	}

	static void MailBody(string device)
	{
		GameServerStore.Player amy = null;
		Lobby(device, me =>
		{
			amy = GameServer.Store.AddPlayer("amy");
			GameServer.Store.AddMail(me.Id, "systemId", "周末礼物", "金币", new GameServerStore.Gift("001", 500));
			GameServer.Store.AddMail(me.Id, amy.Id, "糖果", "");
			GameServer.Store.AddMail(me.Id, amy.Id, "糖果", "");
			GameServer.Store.AddRequest(amy, me);
			GameServer.Store.AddRequest(GameServer.Store.AddPlayer("bob"), me);
		});
		Tap("OutGameManager", "ShowMail");
		// 3 mails + 2 requests = 5 on the mail alert.
		Assert.Equal("5", Text("UI Root/Camera/CenterAnchor/Root/ReadyMenu/Buttons/email/alert/Label"));
		Assert.Equal("x500", Text(Mail + "SysMailWindow/List/0/gift/count"));
		Assert.Equal("周末礼物", Text(Mail + "SysMailWindow/List/0/content"));
		// Rows show the sender's gameName as the store holds it.
		Assert.Equal(amy.Data["gameName"].ToString(), Text(Mail + "SweetMailWindow/List/1/name"));
		Assert.Equal(amy.Data["gameName"].ToString(), Text(Mail + "FriendMailWindow/List/0/title"));

		// Reading the gift mail takes it from the server; closing the mail grants the gift, a second close nothing.
		int coins = NetModuleLocal.db.NumCoins;
		Tap(Mail + "SysMailWindow/List/0", "Select");
		GameObject.Find("TopLayer/Anchor/SRMailContentWindow").SendMessage("Hide");
		Tap("TopLayer/Anchor/SRMailContentWindow", "Hide");
		Assert.Equal(coins + 500, NetModuleLocal.db.NumCoins);
		// Reading the gift mail takes the store's mail count from 3 to 2.
		Assert.Equal(2, GameServer.Store.Mails.Count);

		// One candy taken, then the rest with receive-all.
		int candies = NetModuleLocal.db.NumEnergyCandies;
		Tap(Mail + "SweetMailWindow/List/0", "Ok");
		Tap("TopLayer/Anchor/SRMailManager", "ReadAll");
		// One candy taken singly plus one by ReadAll gives 2 more, in both the saved count and
		// Account.Life.
		Assert.Equal(candies + 2, NetModuleLocal.db.NumEnergyCandies);
		Assert.Equal(candies + 2, Account.Instance.Life);
		Assert.Empty(GameServer.Store.Mails);

		// amy's request accepted puts her on the friend board; bob's declined does not.
		Tap(Mail + "FriendMailWindow/List/0", "Ok");
		// Once amy's request is accepted it leaves the list, so row 0 is now bob's, and Cancel
		// declines him.
		Tap(Mail + "FriendMailWindow/List/0", "Cancel");
		Assert.Empty(GameServer.Store.Requests);
		Assert.Equal(amy.Data["gameName"].ToString(), Text(Board + "1/Info/Name"));
		Assert.Equal("2 名", Text(Board + "1/Info/Ranking"));
		// amy is in row 1 with rank 2. Row 2 stays hidden because bob was declined.
		Assert.False(GameObject.Find(Board + "2").activeSelf);
	}

	[Fact]
	public void FriendsAreFoundAndInvitedSentCandyAndDeleted()
	{
		Launch.Run(typeof(SocialTests), nameof(FriendsBody), Launch.NewDevice());
	}

	static void FriendsBody(string device)
	{
		GameServerStore.Player amy = null, bob = null;
		GameServerStore.Player me = Lobby(device, p =>
		{
			amy = Friend(p, "amy", 100);
			bob = GameServer.Store.AddPlayer("bob");
		});
		const string add = "TopLayer/Anchor/SRAddSweetFriendWindow/";
		Tap("OutGameManager", "ShowAddFriendWindow");
		// bob is not linked to the player, and he appears as the first suggestion.
		Assert.Equal(bob.Data["gameName"].ToString(), Text(add + "SelectFriendWindow/List/Grid/0/Name"));

		// Found by id, then invited: the request waits in the server for bob.
		Tap(add.TrimEnd('/'), "ShowAddFriendByIDLayer");
		// The id is entered by setting the input's text directly.
		Play.Find<UIInput>(add + "InputIdWindow/InputLabel").text = bob.Id;
		Tap(add.TrimEnd('/'), "SearchButton");
		Assert.Equal(bob.Data["gameName"].ToString(), Text(add + "AddFriendById/slot/Name"));
		Tap(add + "AddFriendById/slot", "AddFriendButton");
		Assert.True(GameObject.Find(add + "AddFriendById/slot/Sent").activeSelf);
		// The store now holds a request from the player to bob.
		Assert.Contains(GameServer.Store.Requests, r => r.From == me.Id && r.To == bob.Id);

		// amy on the board: a candy sent to her arrives in her mail, then she is deleted.
		Tap("OutGameManager", "ShowMail");
		// Selecting row 0 sets the target that SendFPoint and the send window then use.
		Tap(Board + "0", "SetDetailInfo");
		Tap("OutGameManager", "SendFPoint");
		Tap("TopLayer/Anchor/FortunePointSendWindow", "Send");
		Assert.Contains(GameServer.Store.Mails, m => m.From == me.Id && m.To == amy.Id);
		// diamonds for amy: her row in the gem list asks, then the gem shop opens for her
		Tap("OutGameManager", "ShowSendGemFriend");
		Tap("TopLayer/Anchor/GemSendWindow/List/UIGrid/0", "Ok");
		Tap("TopLayer/Anchor/GemSendAskWindow", "Send");
		// SeletSuid holds amy's id, parsed as a long.
		Assert.Equal(long.Parse(amy.Id), GemSendWindow.Self.SeletSuid);
		Tap(Board + "0", "ShowInfo");
		Tap("TopLayer/Anchor/SRPlayerInfoWindow", "Deletefriends");
		// Deleting clears the link on amy's side in the store, and the board loses its second row.
		Assert.Empty(amy.Friends);
		Assert.False(GameObject.Find(Board + "1").activeSelf);
	}

	[Fact]
	public void FriendBoardRanksByWeeklyScoreAndTheWorldBoardListsThePlayersPlace()
	{
		Launch.Run(typeof(SocialTests), nameof(RankingBody), Launch.NewDevice());
	}

	static void RankingBody(string device)
	{
		GameServerStore.Player bob = null;
		Lobby(device, me =>
		{
			// maxScore is what the world board shows. weeklyMaxScore is what the friend board
			// ranks.
			me.Data["maxScore"] = 10000;
			me.Data["weeklyMaxScore"] = 3000;
			Friend(me, "amy", 9000);
			bob = Friend(me, "bob", 1000);
		});
		Tap("OutGameManager", "ShowMail");
		// Weekly scores of 9000, 3000 (the player) and 1000 give rows amy, player, bob, so row 2
		// has rank 3.
		Assert.Equal("9,000", Text(Board + "0/Info/Score"));
		Assert.Equal("add_bg_lb_self", Play.Find<UISprite>(Board + "1/BG").spriteName);
		Assert.Equal("3 名", Text(Board + "2/Info/Ranking"));
		// below every friend: last, with the rank after theirs
		bob.Data["weeklyMaxScore"] = 5000;
		// Opening the board again shows the changed score. 9000, 5000 and 3000 put the player in
		// row 2, still with rank 3.
		Tap("OutGameManager", "ShowMail");
		Assert.Equal("add_bg_lb_self", Play.Find<UISprite>(Board + "2/BG").spriteName);
		Assert.Equal("3 名", Text(Board + "2/Info/Ranking"));

		Tap("OutGameManager", "ShowWorldFriend");
		const string world = "TopLayer/Anchor/WorldGameFriendWindows/List/1/Info/";
		Assert.Equal(NetModuleLocal.db.Nickname, Text(world + "selfName"));
		Assert.Equal("10000", Text(world + "Score"));
		// The world row shows Ranking − 1 followed by the rank suffix.
		Assert.Equal((NetModuleLocal.db.Ranking - 1) + " 名", Text(world + "Ranking"));
	}

	[Fact]
	public void GiftCodeGrantsItsItemsOnceElseShowsTheServersMessage()
	{
		Launch.Run(typeof(SocialTests), nameof(GiftCodeBody), Launch.NewDevice());
	}

	static void GiftCodeBody(string device)
	{
		// SWEET carries 300 of gift 001 and 2 of gift 003. The result line shows them as coins and
		// candies.
		Lobby(device, me => GameServer.Store.AddCode("SWEET", new GameServerStore.Gift("001", 300), new GameServerStore.Gift("003", 2)));
		OutGameManager.Instance.SendMessage("ShowOptionWindow");
		OptionWindow.Self.SendMessage("ShowGiftCode");
		EngineHost.Frames(10);
		const string window = "TopLayer/Anchor/SRGiftCodeWindow";
		Tap(window, "Get");
		// Get with the input still empty shows a dialog.
		Assert.Equal("请输入礼物码", Dialog());

		int coins = NetModuleLocal.db.NumCoins, candies = NetModuleLocal.db.NumEnergyCandies;
		Play.Find<UIInput>(window + "/Input").text = "SOUR";
		Tap(window, "Get");
		// An unknown code gets the refusal text in a dialog.
		Assert.Equal("礼物码无效或已使用", Dialog());
		Play.Find<UIInput>(window + "/Input").text = "SWEET";
		Tap(window, "Get");
		Assert.Equal("您已经成功领取金币300.体力2.", Text("TopLayer/Anchor/SRGiftCodeResult/Content"));
		// Reusing SWEET gets the same refusal, and the totals rise only by the first grant.
		Tap(window, "Get");
		Assert.Equal("礼物码无效或已使用", Dialog());
		Assert.Equal(coins + 300, NetModuleLocal.db.NumCoins);
		Assert.Equal(candies + 2, NetModuleLocal.db.NumEnergyCandies);
	}

	[Fact]
	public void NameWithABannedWordIsRefusedACleanOneAndTheAvatarSaved()
	{
		Launch.Run(typeof(SocialTests), nameof(ProfileBody), Launch.NewDevice());
	}

	static void ProfileBody(string device)
	{
		Lobby(device, me => { });
		const string info = "TopLayer/Anchor/SRPlayerInfoWindow";
		string name = NetModuleLocal.db.Nickname;
		Tap("OutGameManager", "ShowMail");
		Tap(Board + "0", "ShowInfo");
		// This name is refused with StringTable entry 1166, and the nickname stays unchanged.
		Play.Find<UIInput>(info + "/Input").text = "GM小明";
		Tap(info, "Hide");
		Assert.Equal(StringTable.Get(1166), Dialog());
		Assert.Equal(name, NetModuleLocal.db.Nickname);

		Tap(Board + "0", "ShowInfo");
		Play.Find<UIInput>(info + "/Input").text = "小明";
		Tap(info, "SetHead");
		// Head 3 is selected and Enter confirms it. Hide then keeps the name and head together,
		// with no dialog.
		Tap("TopLayer/Anchor/SRUserHeadWindow/Heads/3", "SelMe");
		Assert.True(GameObject.Find("TopLayer/Anchor/SRUserHeadWindow/Heads/3/Selected").activeSelf);
		Tap("TopLayer/Anchor/SRUserHeadWindow", "Enter");
		Tap(info, "Hide");
		Assert.False(SysDlg.IsPushedAny);
		Assert.Equal("小明", Text(Board + "0/Info/Name"));
		Assert.Equal("player_head_3", Play.Find<UISprite>(Board + "0/Info/Sprite").spriteName);

		// Kept by the next log-in, which takes the profile from the server.
		OutGameManager.Instance.GoGate();
		Assert.Equal("Done", Play.PassGate());
		Play.ToScene("OutGame");
		Assert.Equal("小明", NetModuleLocal.db.Nickname);
		// UserHeadId 3 matches the player_head_3 sprite shown on the board.
		Assert.Equal(3, (int)NetModuleLocal.db.UserHeadId);
	}
}
