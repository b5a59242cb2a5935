// Stands in for the game's HTTP server: answers each call with the JSON reply its callback parses, computed from GameServerStore.
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public static class GameServer
{
	public static readonly GameServerStore Store = new GameServerStore();

	public static string Url { get; private set; }

	// Serves the calls under url, the game's GameUrls.server.
	public static void Start(string url)
	{
		Url = url;
		EngineHost.Serve(url, (u, fields) => Answer(u.Substring(url.Length), fields));
	}

	static string Field(Dictionary<string, string> fields, string name)
	{
		string v;
		return fields.TryGetValue(name, out v) ? v : string.Empty;
	}

	static string Reply(int ret, string msg, JsonData data)
	{
		JsonData r = new JsonData();
		r["time"] = GameServerStore.Now();
		r["ret"] = ret;
		r["msg"] = msg;
		if (data != null)
			r["data"] = data;
		return r.ToJson();
	}

	static string Ok(JsonData data)
	{
		return Reply(1000, string.Empty, data);
	}

	static JsonData List()
	{
		JsonData a = new JsonData();
		a.SetJsonType(JsonType.Array);
		return a;
	}

	static JsonData Card(GameServerStore.Player p, params string[] keys)
	{
		JsonData c = new JsonData();
		c["userId"] = p.Id;
		foreach (string k in new[] { "gameId", "gameName", "gameLv", "headIcon" })
			c[k] = p.Data[k];
		foreach (string k in keys)
			c[k] = p.Data[k];
		return c;
	}

	static JsonData Gifts(GameServerStore.Gift[] gifts)
	{
		JsonData a = List();
		foreach (GameServerStore.Gift g in gifts)
		{
			JsonData j = new JsonData();
			j["type"] = g.Type;
			j["count"] = g.Count;
			a.Add(j);
		}
		return a;
	}

	static string Answer(string path, Dictionary<string, string> f)
	{
		if (path == "login")
			return Login(Field(f, "sdkUid"));
		if (path == "notice/list")
		{
			JsonData notices = List();
			foreach (JsonData n in Store.Notices)
				notices.Add(n);
			return Ok(notices);
		}
		GameServerStore.Player me = Store.Find(Field(f, "id"));
		if (me == null)
			return Reply(1001, "用户不存在", null);
		switch (path)
		{
		case "user/get":
			return Ok(me.Data);
		case "user/update":
			// The profile fields the client changes: its name and its avatar.
			if (f.ContainsKey("gameName"))
				me.Data["gameName"] = f["gameName"];
			if (f.ContainsKey("headIcon"))
				me.Data["headIcon"] = int.Parse(f["headIcon"]);
			return Ok(null);
		case "mail/list":
			return MailList(me);
		case "mail/take":
			return Store.TakeMail(me, Field(f, "mailId")) ? Ok(null) : Reply(1002, "邮件不存在", null);
		case "mail/takeall":
			// The candy mails are taken into the count the client sent.
			JsonData phy = new JsonData();
			phy["phyCount"] = int.Parse(Field(f, "phyCount")) + Store.Mails.RemoveAll(m => m.To == me.Id && m.From != "systemId");
			JsonData taken = new JsonData();
			taken["phyPower"] = phy;
			return Ok(taken);
		case "friend/list":
			return FriendList(me);
		case "friend/near":
			JsonData near = List();
			foreach (GameServerStore.Player p in Store.Players)
				if (p != me && !me.Friends.Contains(p.Id) && near.Count < 20)
					near.Add(Card(p));
			return Ok(near);
		case "friend/search":
			GameServerStore.Player found = Store.Find(Field(f, "gameId"));
			return found == null || found == me ? Reply(1003, "找不到该玩家", null) : Ok(Card(found));
		case "friend/add":
			return Store.AddRequest(me, Store.Find(Field(f, "gameId"))) ? Ok(null) : Reply(1004, "无法添加该好友", null);
		case "friend/agree":
		case "friend/refuse":
			return Store.AnswerRequests(me, Field(f, "requestId"), path == "friend/agree") ? Ok(null) : Reply(1005, "请求不存在", null);
		case "friend/agreeall":
			Store.AnswerRequests(me, null, true);
			return Ok(null);
		case "friend/sendphy":
			return Store.SendCandy(me, Field(f, "friendId")) ? Ok(null) : Reply(1006, "不是好友", null);
		case "friend/delete":
			return Store.Unfriend(me, Field(f, "friendId")) ? Ok(null) : Reply(1006, "不是好友", null);
		case "code/use":
			GameServerStore.Gift[] gifts = Store.UseCode(me, Field(f, "code"));
			return gifts == null ? Reply(1007, "礼物码无效或已使用", null) : Ok(Gifts(gifts));
		}
		return null;
	}

	static string Login(string sdkUid)
	{
		if (sdkUid.Length == 0)
			return Reply(1001, "用户不存在", null);
		GameServerStore.Player p = Store.FindBySdk(sdkUid);
		JsonData d = new JsonData();
		d["isNewPlayer"] = p == null ? 1 : 0;
		if (p == null)
			p = Store.AddPlayer(sdkUid);
		d["_id"] = p.Id;
		return Ok(d);
	}

	static string MailList(GameServerStore.Player me)
	{
		JsonData mails = List();
		foreach (GameServerStore.Mail m in Store.Mails.FindAll(m => m.To == me.Id))
		{
			JsonData j = new JsonData();
			j["_id"] = m.Id;
			j["fromUserId"] = m.From;
			j["fromeName"] = m.FromName;
			j["title"] = m.Title;
			j["theme"] = m.Title;
			j["content"] = m.Content;
			j["attach"] = Gifts(m.Gifts);
			mails.Add(j);
		}
		JsonData requests = List();
		foreach (GameServerStore.Request r in Store.Requests.FindAll(r => r.To == me.Id))
		{
			GameServerStore.Player from = Store.Find(r.From);
			JsonData j = new JsonData();
			j["_id"] = r.Id;
			j["fromUserId"] = from.Id;
			j["fromGameName"] = from.Data["gameName"];
			j["msgContent"] = "请求加你为好友";
			j["fromHeadIcon"] = from.Data["headIcon"];
			j["timestamp"] = r.Time;
			requests.Add(j);
		}
		JsonData data = new JsonData();
		data["mailList"] = mails;
		data["friendAddMsg"] = requests;
		return Ok(data);
	}

	// A bare array of the friends, best weekly score first, or "0" when there is none.
	static string FriendList(GameServerStore.Player me)
	{
		List<GameServerStore.Player> friends = Store.Players.FindAll(p => me.Friends.Contains(p.Id));
		if (friends.Count == 0)
			return "0";
		friends.Sort((a, b) => ((int)b.Data["weeklyMaxScore"]).CompareTo((int)a.Data["weeklyMaxScore"]));
		JsonData list = List();
		foreach (GameServerStore.Player p in friends)
		{
			JsonData c = Card(p, "curRole", "curPet", "getMaxCoin");
			c["score"] = p.Data["weeklyMaxScore"];
			c["roleLv"] = 1;
			foreach (JsonData role in p.Data["roleArray"])
				if ((int)role["id"] == (int)p.Data["curRole"])
					c["roleLv"] = role["lv"];
			list.Add(c);
		}
		return list.ToJson();
	}
}
