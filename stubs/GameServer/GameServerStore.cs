// Stands in for the game's HTTP server: its store of players, friends, friend requests, mails, gift codes and notices, kept in memory for the process.
using System;
using System.Collections.Generic;
using LitJson;

public class GameServerStore
{
	public class Gift
	{
		public readonly string Type;
		public readonly int Count;

		public Gift(string type, int count)
		{
			// Diamonds are bought with money; the server hands out nothing paid.
			if (type == "002")
				throw new ArgumentException("the server gives no diamonds");
			Type = type;
			Count = count;
		}
	}

	public class Player
	{
		public string Id;
		public string SdkUid;
		// The user-data reply: profile, scores and inventory under the keys the client reads.
		public JsonData Data;
		public List<string> Friends = new List<string>();
	}

	public class Mail
	{
		public string Id, To, From, FromName, Title, Content;
		public Gift[] Gifts;
	}

	public class Request
	{
		public string Id, From, To;
		public int Time;
	}

	const string NewProfile = "{\"headIcon\":1,\"sendPhyArray\":[],\"gameVIP\":{\"lv\":0},\"maxScore\":0,\"weeklyMaxScore\":0,\"getMaxCoin\":0," +
		"\"lotteryPoint\":0,\"seriesLogin\":{\"getDay\":0,\"cleanWeek\":0,\"timestamp\":0},\"isTutorial\":false,\"candyPoint\":1,\"expPoint\":1," +
		"\"revelryTime\":1,\"candyTime\":1,\"gameExp\":0,\"gameLv\":1,\"nextRoleId\":0,\"coinCount\":0,\"diamondCount\":0," +
		"\"phyPower\":{\"phyCount\":5,\"time\":0},\"curRole\":1,\"curPet\":1,\"roleArray\":[{\"id\":1,\"lv\":1}],\"petArray\":[{\"id\":1,\"lv\":1}]," +
		"\"propItemArray\":[{\"count\":0},{\"count\":0},{\"count\":0},{\"count\":0},{\"count\":0}],\"randPropItemId\":0}";

	public readonly List<Player> Players = new List<Player>();
	public readonly List<Mail> Mails = new List<Mail>();
	public readonly List<Request> Requests = new List<Request>();
	public readonly List<JsonData> Notices = new List<JsonData>();
	readonly Dictionary<string, Gift[]> mCodes = new Dictionary<string, Gift[]>();
	readonly Dictionary<string, List<string>> mCodeUsers = new Dictionary<string, List<string>>();
	int mNextId = 100000;

	public static int Now()
	{
		return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	string NextId()
	{
		return (++mNextId).ToString();
	}

	public Player AddPlayer(string sdkUid)
	{
		Player p = new Player { Id = NextId(), SdkUid = sdkUid, Data = JsonMapper.ToObject(NewProfile) };
		p.Data["_id"] = p.Id;
		p.Data["gameId"] = p.Id;
		p.Data["gameName"] = "玩家" + p.Id;
		p.Data["seriesLogin"]["timestamp"] = Now();
		p.Data["phyPower"]["time"] = Now();
		Players.Add(p);
		return p;
	}

	public Player Find(string id)
	{
		return Players.Find(p => p.Id == id);
	}

	public Player FindBySdk(string sdkUid)
	{
		return Players.Find(p => p.SdkUid == sdkUid);
	}

	// from is a player id, or "systemId" for a system mail; only system mails carry gifts to the client.
	public Mail AddMail(string to, string from, string title, string content, params Gift[] gifts)
	{
		Mail m = new Mail { Id = NextId(), To = to, From = from, Title = title, Content = content, Gifts = gifts };
		m.FromName = from == "systemId" ? "系统" : Find(from).Data["gameName"].ToString();
		Mails.Add(m);
		return m;
	}

	public bool TakeMail(Player p, string mailId)
	{
		return Mails.RemoveAll(m => m.Id == mailId && m.To == p.Id) > 0;
	}

	public void AddCode(string code, params Gift[] gifts)
	{
		mCodes[code] = gifts;
		mCodeUsers[code] = new List<string>();
	}

	// Null when the code is unknown or this player has used it already.
	public Gift[] UseCode(Player p, string code)
	{
		if (!mCodes.ContainsKey(code) || mCodeUsers[code].Contains(p.Id))
			return null;
		mCodeUsers[code].Add(p.Id);
		return mCodes[code];
	}

	public void AddNotice(string content, string picUrl)
	{
		JsonData n = new JsonData();
		n["content"] = content;
		n["picUrl"] = picUrl;
		Notices.Add(n);
	}

	public bool AddRequest(Player from, Player to)
	{
		if (to == null || to == from || from.Friends.Contains(to.Id) || Requests.Exists(r => r.From == from.Id && r.To == to.Id))
			return false;
		Requests.Add(new Request { Id = NextId(), From = from.Id, To = to.Id, Time = Now() });
		return true;
	}

	// Agrees to (or refuses) the requests sent to p with this id, or all of them when id is null.
	public bool AnswerRequests(Player p, string id, bool agree)
	{
		List<Request> answered = Requests.FindAll(r => r.To == p.Id && (id == null || r.Id == id));
		foreach (Request r in answered)
		{
			Requests.Remove(r);
			Player from = Find(r.From);
			if (agree && !p.Friends.Contains(from.Id))
			{
				p.Friends.Add(from.Id);
				from.Friends.Add(p.Id);
			}
		}
		return answered.Count > 0;
	}

	// An energy candy to a friend: a candy mail to them, and the day it was sent in the sender's sendPhyArray.
	public bool SendCandy(Player p, string friendId)
	{
		if (!p.Friends.Contains(friendId))
			return false;
		AddMail(friendId, p.Id, "能量糖果", string.Empty);
		JsonData sent = p.Data["sendPhyArray"];
		for (int i = 0; i < sent.Count; i++)
		{
			if (sent[i]["userId"].ToString() == friendId)
			{
				sent[i]["timestamp"] = Now();
				return true;
			}
		}
		JsonData entry = new JsonData();
		entry["userId"] = friendId;
		entry["timestamp"] = Now();
		sent.Add(entry);
		return true;
	}

	public bool Unfriend(Player p, string friendId)
	{
		Player f = Find(friendId);
		if (f == null || !p.Friends.Remove(friendId))
			return false;
		f.Friends.Remove(p.Id);
		return true;
	}
}
