using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class GameServerTests
{
	// A call as the game makes it: through LFServerManager and the engine's WWW.
	static JsonData Call(string path, string id, params string[] fields)
	{
		string reply = null;
		LFServerManager.Instance.Send(path, id, text => reply = text, fields);
		EngineHost.Frames(2);
		return JsonMapper.ToObject(reply);
	}

	static GameServerStore.Player Fresh()
	{
		EngineHost.Reset(Path.Combine(Path.GetTempPath(), "servertests", System.Guid.NewGuid().ToString("N")));
		GameServer.Start(GameUrls.server);
		return GameServer.Store.AddPlayer("test");
	}

	[Fact]
	public void TakenMailGiftIsGoneFromTheNextList()
	{
		GameServerStore.Player p = Fresh();
		GameServerStore.Mail mail = GameServer.Store.AddMail(p.Id, "systemId", "礼物", "金币", new GameServerStore.Gift("001", 500));
		JsonData list = Call("mail/list", p.Id)["data"]["mailList"];
		Assert.Equal(1, list.Count);
		Assert.Equal("500", list[0]["attach"][0]["count"].ToString());
		Assert.Equal(1000, (int)Call("mail/take", p.Id, "mailId", mail.Id)["ret"]);
		Assert.Equal(0, Call("mail/list", p.Id)["data"]["mailList"].Count);
		Assert.NotEqual(1000, (int)Call("mail/take", p.Id, "mailId", mail.Id)["ret"]);
	}

	[Fact]
	public void GiftCodeIsRefusedTheSecondTime()
	{
		GameServerStore.Player p = Fresh();
		GameServer.Store.AddCode("SWEET", new GameServerStore.Gift("003", 2));
		JsonData first = Call("code/use", p.Id, "code", "SWEET");
		Assert.Equal(1000, (int)first["ret"]);
		Assert.Equal("003", first["data"][0]["type"].ToString());
		JsonData second = Call("code/use", p.Id, "code", "SWEET");
		Assert.NotEqual(1000, (int)second["ret"]);
		Assert.NotEmpty(second["msg"].ToString());
	}
}
